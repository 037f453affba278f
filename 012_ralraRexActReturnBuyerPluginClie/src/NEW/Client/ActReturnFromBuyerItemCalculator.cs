/*
 * Feeds a cached pricing calculator the lookup keys of one buyer-return item. Goods, importance
 * and supplier come from the item, and the store comes from the enclosing return act. Each
 * property casts on every read, so the item and act must be of these types before any price is
 * computed.
 */
using System;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.Pricing.Compilation;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Contracts;


namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client
{
    public class ActReturnFromBuyerItemCalculator : CachedPricingCalculator
    {
        public ActReturnFromBuyerItemCalculator(long modelId, ILinkedPricingModels linkedPricingModels) : base(modelId, linkedPricingModels) { }
        protected override long IdGoods
        {
            get { return ((ACT_RETURN_FROM_BUYER_ITEM)PricingItem).ID_GOODS; }
        }

        protected override bool Important
        {
            get { return ((ACT_RETURN_FROM_BUYER_ITEM)PricingItem).IMPORTANT; }
        }

        protected override long IdStore
        {
            // The store is read from the act, not from the item.
            get { return ((ACT_RETURN_FROM_BUYER)Environment).ID_STORE; }
        }

        protected override long IdSupplier
        {
            get { return ((ACT_RETURN_FROM_BUYER_ITEM)PricingItem).ID_SUPPLIER; }
        }

        protected override Guid IdGosContractGoods
        {
            // No contract goods link is given, so every item reports Guid.Empty here.
            get { return Guid.Empty; }
        }
    }
}
