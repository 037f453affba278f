/*
 * Pricing environment given to every calculator the price updater builds; its pricing source is
 * fixed at TwoLw when it is constructed.
 */
using ralraRex.Pricing.Compilation;

namespace ralraRex.PList.Data.PriceUpdater
{
    class PricingEnvironment : IPricingEnvironment
    {
        public PricingEnvironment()
        {
            PricingSource = PricingSourceType.TwoLw;
        }

        public PricingSourceType PricingSource { get; private set; }
    }
}
