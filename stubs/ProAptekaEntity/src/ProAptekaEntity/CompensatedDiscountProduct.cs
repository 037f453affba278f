// Stand-in for ProAptekaEntity's CompensatedDiscountProduct (a data class of the ProApteka partner API): a
// product of a discount and its goods.
using System;

namespace ProAptekaEntity
{
    public class CompensatedDiscountProduct
    {
        public int Id { get; set; }

        public Guid EsGuid { get; set; }

        public int IdGoods { get; set; }
    }
}
