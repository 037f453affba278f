/*
 * Specialises AddItemsHelper for member rows and judges duplicates by contractor Guid alone. The
 * quantity, change-argument and per-item calculation hooks do nothing.
 */
using ralraRex.Client.Core.Controls;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.MarketContract.TableEditorItems
{
    /// <summary>
    /// Помогает добавить в таблицу
    /// </summary>
    class MarketContractMemberAddItemsHelper : AddItemsHelper<MarketContractMemberTableItemUniversal>
    {
        /// <summary>
        /// The group id is ignored, so a contractor row and a group row with the same
        /// IdContractorGlobal still count as duplicates. The reference check stops an item from
        /// matching itself.
        /// </summary>
        protected override bool IsDuplicate(MarketContractMemberTableItemUniversal sourceItem, MarketContractMemberTableItemUniversal newItem)
        {
            return sourceItem != newItem && sourceItem.IdContractorGlobal == newItem.IdContractorGlobal;
        }

        /// <summary>
        /// Always zero, and the setter below ignores its value.
        /// </summary>
        protected override decimal GetItemQuantity(MarketContractMemberTableItemUniversal item)
        {
            return 0;
        }

        protected override void SetItemQuantity(MarketContractMemberTableItemUniversal item, decimal quantity)
        {
            
        }

        protected override ValuesChangedEventArgs ValuesChangedArgs
        {
            get { return null; }
        }

        protected override void CalculateItem(MarketContractMemberTableItemUniversal editingItem, MarketContractMemberTableItemUniversal newItem, EEditMode itemEditMode)
        {
        }
    }
}
