// Stand-in for ProAptekaEntity's MarketingAssortmentPlanDepartment (a data class of the ProApteka partner
// API): a department an assortment plan applies to.
namespace ProAptekaEntity
{
    public class MarketingAssortmentPlanDepartment
    {
        public int IdDepartment { get; set; }

        public bool IsDeleted { get; set; }
    }
}
