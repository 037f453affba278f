/*
 * Adapts the generic add-items helper to contract goods, where only duplicate detection matters;
 * the quantity, change-event and calculation hooks do nothing.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Client.Core.Controls;
using ralraRex.Dictionary.Client.MarketContract.SubEntities;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.MarketContract.Goods
{
    class MarketContractGoodsAddItemsHelper : AddItemsHelper<MarketContractGoods>
    {
        protected override bool IsDuplicate(
            MarketContractGoods sourceItem,
            MarketContractGoods newItem)
        {
            // Two entries are duplicates when they are different objects with the same
            // IdGoodsGlobal, so an item is never flagged against itself.
            return
                (
                ! ReferenceEquals(sourceItem, newItem))
                && (sourceItem.IdGoodsGlobal == newItem.IdGoodsGlobal)
                ;
        }

        protected override decimal GetItemQuantity(MarketContractGoods item)
        {
            // Goods carry no quantity here, so this always reports 0 and the setter below ignores
            // the value.
            return 0;
        }

        protected override void SetItemQuantity(MarketContractGoods item, decimal quantity)
        {
        }

        protected override ValuesChangedEventArgs ValuesChangedArgs
        {
            get { return null; }
        }

        protected override void CalculateItem(
            MarketContractGoods editingItem,
            MarketContractGoods newItem,
            EEditMode itemEditMode)
        {
        }
    }
}
