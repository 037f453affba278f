/*
 * Feeds a cached pricing calculator the goods, importance, supplier and store values it needs by
 * casting the priced item to INVENTORY_VED_ITEM and the environment to INVENTORY_VED. Each cast
 * throws InvalidCastException if the base class holds another type.
 */
using System;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;
using ralraRex.Pricing.Compilation;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client
{
    public class InventoryVedItemCalculator : CachedPricingCalculator
    {
        public InventoryVedItemCalculator(long modelId, ILinkedPricingModels linkedPricingModels)
            : base(modelId, linkedPricingModels)
        {
        }

        protected override long IdGoods
        {
            get { return ((INVENTORY_VED_ITEM)PricingItem).ID_GOODS; }
        }

        protected override bool Important
        {
            get { return ((INVENTORY_VED_ITEM)PricingItem).IMPORTANT; }
        }

        protected override long IdStore
        {
            // The store comes from the parent document in Environment, not from the item.
            get { return ((INVENTORY_VED)this.Environment).ID_STORE; }
        }

        protected override long IdSupplier
        {
            get { return ((INVENTORY_VED_ITEM)PricingItem).ID_SUPPLIER; }
        }

        protected override Guid IdGosContractGoods 
        {
            // No contract goods link is supplied, so this is always Guid.Empty.
            get { return Guid.Empty; }
        }
    }
}
