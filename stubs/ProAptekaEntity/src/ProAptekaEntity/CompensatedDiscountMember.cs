// Stand-in for ProAptekaEntity's CompensatedDiscountMember (a data class of the ProApteka partner API): a
// company's department taking part in a discount.
namespace ProAptekaEntity
{
    public class CompensatedDiscountMember
    {
        public int Id { get; set; }

        public int IdCompany { get; set; }

        public int IdDepartment { get; set; }

        public bool IsDeleted { get; set; }
    }
}
