// Stand-in for ProAptekaEntity's CompensatedDiscount (a data class of the ProApteka partner API): a
// compensated discount with its products, members and items.
using System;
using System.Collections.Generic;

namespace ProAptekaEntity
{
    public class CompensatedDiscount
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public DateTime DateFrom { get; set; }

        public DateTime DateTo { get; set; }

        public int IdMemberType { get; set; }

        public int IdDiscountType { get; set; }

        public int IdState { get; set; }

        public bool IsMyhealthOnly { get; set; }

        public string Description { get; set; }

        public bool? IsDeleted { get; set; }

        public List<CompensatedDiscountProduct> Products { get; set; }

        public List<CompensatedDiscountMember> Members { get; set; }

        public List<CompensatedDiscountItem> Items { get; set; }
    }
}
