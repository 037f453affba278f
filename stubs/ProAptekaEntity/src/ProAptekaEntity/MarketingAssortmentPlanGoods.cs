// Stand-in for ProAptekaEntity's MarketingAssortmentPlanGoods (a data class of the ProApteka partner API):
// a product of an assortment plan with its stock levels.
namespace ProAptekaEntity
{
    public class MarketingAssortmentPlanGoods
    {
        public int IdProduct { get; set; }

        public int IdGoodsCategory { get; set; }

        public int SafetyStock { get; set; }

        public int ThresholdOrdering { get; set; }

        public int MaxBalance { get; set; }

        public int MinSafetyStock { get; set; }

        public int IdAssortmentType { get; set; }

        public bool? IsDeleted { get; set; }
    }
}
