// Stand-in for ProAptekaEntity's CompensatedDiscountItem (a data class of the ProApteka partner API): the
// discount on a product for a member, capped by a number of packs.
namespace ProAptekaEntity
{
    public class CompensatedDiscountItem
    {
        public int Id { get; set; }

        public int IdCompensatedDiscount { get; set; }

        public int IdCompensatedDiscountProduct { get; set; }

        public int IdCompensatedDiscountMember { get; set; }

        public int MaxPackAmount { get; set; }

        public decimal Discount { get; set; }
    }
}
