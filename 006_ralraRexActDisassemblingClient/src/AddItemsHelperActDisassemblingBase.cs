/*
 * Adapts the generic AddItemsHelper to disassembling items. Two items count as duplicates when
 * they share ID_LOT_FROM, and an item's quantity is read from and written to QUANTITY_FROM. The
 * change arguments passed to the constructor are handed back through ValuesChangedArgs.
 */
namespace ralraRex.ActDisassembling.Client
{
    using ralraRex.ActDisassembling.BusinessObjects;
    using ralraRex.Client.Core.Controls;
    using ralraRex.Client.Core.Properties;
    using ralraRex.CommonEx;
    using ralraRex.Dictionary.Client;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using ralraRex.Kiz.Extensions;
    using ralraRex.MetaData;


    public class AddItemsHelperActDisassemblingBase : AddItemsHelper<ACT_DISASSEMBLING_ITEM>
    {
        private readonly ValuesChangedEventArgs _args;

        public AddItemsHelperActDisassemblingBase(ValuesChangedEventArgs args)
        {
            _args = args;
        }

        protected override ValuesChangedEventArgs ValuesChangedArgs
        {
            get { return _args; }
        }

        protected override bool IsDuplicate(ACT_DISASSEMBLING_ITEM sourceItem, ACT_DISASSEMBLING_ITEM newItem)
        {
            // дубликат - та же партия
            return sourceItem.ID_LOT_FROM == newItem.ID_LOT_FROM;
        }

        protected override decimal GetItemQuantity(ACT_DISASSEMBLING_ITEM item)
        {
            return item.QUANTITY_FROM;
        }

        protected override void SetItemQuantity(ACT_DISASSEMBLING_ITEM item, decimal quantity)
        {
            // Items with IS_KIZ_SSCC set keep their QUANTITY_FROM; a requested quantity is ignored
            // for them.
            if (!item.IS_KIZ_SSCC)
                item.QUANTITY_FROM = quantity;
        }

        /// <summary>
        /// No recalculation is done when an item is added or edited.
        /// </summary>
        protected override void CalculateItem(ACT_DISASSEMBLING_ITEM editingItem, ACT_DISASSEMBLING_ITEM newItem, EEditMode itemEditMode)
        {
        }
    }
}
