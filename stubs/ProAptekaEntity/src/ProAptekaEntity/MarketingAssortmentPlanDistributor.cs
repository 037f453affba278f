// Stand-in for ProAptekaEntity's MarketingAssortmentPlanDistributor (a data class of the ProApteka partner
// API): a distributor of a product of an assortment plan, by priority.
namespace ProAptekaEntity
{
    public class MarketingAssortmentPlanDistributor
    {
        public int IdProduct { get; set; }

        public string Code { get; set; }

        public int Priority { get; set; }
    }
}
