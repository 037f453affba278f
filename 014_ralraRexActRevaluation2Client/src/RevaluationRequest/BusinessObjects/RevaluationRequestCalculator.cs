/*
 * Pricing calculator for revaluation requests. It supplies the cached base calculator with goods,
 * store, supplier, importance and state-contract goods values read from the current pricing item.
 */
using System;
using ralraRex.Pricing.Compilation;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects
{
    public class RevaluationRequestCalculator: CachedPricingCalculator
    {
        /// <summary>
        /// The model id is passed to the base as a non-null long?.
        /// </summary>
        public RevaluationRequestCalculator(long modelId, ILinkedPricingModels linkedPricingModels): base((long?)modelId, linkedPricingModels, true)
        {
        }

        protected override long IdGoods
        {
            // Each override casts PricingItem directly, so any item that is not a
            // RevaluationRequestPricingItem throws InvalidCastException.
            get { return ((RevaluationRequestPricingItem)PricingItem).IdGoods; }
        }

        protected override bool Important
        {
            get { return ((RevaluationRequestPricingItem) PricingItem).Important; }
        }

        protected override long IdStore
        {
            get { return ((RevaluationRequestPricingItem) PricingItem).IdStore; }
        }

        protected override long IdSupplier
        {
            get { return ((RevaluationRequestPricingItem) PricingItem).IdSupplier; }
        }

        protected override Guid IdGosContractGoods
        {
            get { return((RevaluationRequestPricingItem) PricingItem).IdGosContractGoods; }
        }
    }
}
