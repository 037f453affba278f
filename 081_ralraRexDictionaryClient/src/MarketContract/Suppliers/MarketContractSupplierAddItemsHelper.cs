/*
 * Specialises AddItemsHelper for contract suppliers. Duplicates are found by global contractor
 * Guid, while the quantity, change-argument and per-item calculation hooks do nothing, since a
 * supplier has no quantity field.
 */
using ralraRex.Client.Core.Controls;
using ralraRex.MetaData.Core;
using System.Collections.Generic;
using ralraRex.Dictionary.Client.MarketContract.SubEntities;

namespace ralraRex.Dictionary.Client.MarketContract.Suppliers
{
    /// <summary>
    /// Помогает добавить в таблицу
    /// </summary>
    class MarketContractSupplierAddItemsHelper : AddItemsHelper<MarketContractSupplier>
    {

        /// <summary>
        /// The reference check stops an item from matching itself; two distinct objects with equal
        /// IdContractorGlobal are duplicates.
        /// </summary>
        protected override bool IsDuplicate(MarketContractSupplier sourceItem, MarketContractSupplier newItem)
        {
            return sourceItem != newItem && sourceItem.IdContractorGlobal == newItem.IdContractorGlobal;
        }

        /// <summary>
        /// Always zero, and SetItemQuantity discards any value it is given.
        /// </summary>
        protected override decimal GetItemQuantity(MarketContractSupplier item)
        {
            return 0;
        }

        protected override void SetItemQuantity(MarketContractSupplier item, decimal quantity)
        {
            
        }

        protected override ValuesChangedEventArgs ValuesChangedArgs
        {
            get { return null; }
        }

        protected override void CalculateItem(MarketContractSupplier editingItem, MarketContractSupplier newItem, EEditMode itemEditMode)
        {
        }
    }
}
