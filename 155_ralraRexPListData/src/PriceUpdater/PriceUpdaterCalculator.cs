/*
 * Feeds the cached pricing calculator with lot data. Each overridden key reads the current
 * PricingItem cast to LotPricingItem, so the getters work only while such an item is set; any
 * other item type makes them throw InvalidCastException.
 */
using ralraRex.Pricing.Compilation;

namespace ralraRex.PList.Data.PriceUpdater
{
    class PriceUpdaterCalculator : CachedPricingCalculator
    {
        public PriceUpdaterCalculator(long modelId, ILinkedPricingModels linkedPricingModels)
            : base(modelId, linkedPricingModels, true)
        {
        }
        protected override long IdGoods
        {
            get { return ((LotPricingItem)PricingItem).IdGoods; }
        }

        protected override bool Important
        {
            get { return ((LotPricingItem)PricingItem).Important; }
        }

        protected override long IdStore
        {
            get { return ((LotPricingItem)PricingItem).IdStore; }
        }

        protected override long IdSupplier
        {
            get { return ((LotPricingItem) PricingItem).IdSupplier; }
        }

        protected override System.Guid IdGosContractGoods
        {
            get { return ((LotPricingItem)PricingItem).IdGosContractGoods; }
        }
    }
}
