/*
 * Specialises AddItemsHelper for member rows added as groups and judges duplicates by group Guid.
 * The quantity, change-argument and calculation hooks do nothing.
 */
using ralraRex.Client.Core.Controls;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.MarketContract.TableEditorItems
{
    /// <summary>
    /// Помогает добавить в таблицу
    /// </summary>
    class MarketContractMemberGroupAddItemsHelper : AddItemsHelper<MarketContractMemberTableItemUniversal>
    {
        protected override bool IsDuplicate(MarketContractMemberTableItemUniversal sourceItem, MarketContractMemberTableItemUniversal newItem)
        {
            // Nullable comparison treats two null group ids as equal, so two single-contractor
            // rows count as duplicates here. Guid.Empty likewise matches Guid.Empty.
            return sourceItem != newItem && sourceItem.IdContractorGroupGlobal == newItem.IdContractorGroupGlobal;
        }

        protected override decimal GetItemQuantity(MarketContractMemberTableItemUniversal item)
        {
            // Always zero, matching the no-op setter below.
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
