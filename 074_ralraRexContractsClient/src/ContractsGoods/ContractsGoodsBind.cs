/*
 * Matches a document item to one goods line of a contract and records that line on the item
 * through item.Bind. Bind first looks for candidates with FindContractsGoods. One match binds at
 * once and no match reports NotFound. Several matches open ContractsGoodsBindForm so the user can
 * pick one. SelectableContractsGoods wraps a goods line with a Selected flag and a
 * remaining-quantity column for that form.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.Contract;

namespace ralraRex.Contracts.Client.ContractsGoods
{
    public class ContractsGoodsBind
    {
        /// <summary>
        /// The matched goods line comes back through the out parameter but is discarded here. Only
        /// the search result from ContractsGoodsUtils is returned.
        /// </summary>
        public static ContractGoodsSearchResult IsBind(CONTRACTS_WITH_GOODS contract, IContractsGoodsDocItem item)
        {
            CONTRACTS_GOODS goods = null;
            var result = ContractsGoodsUtils.GetContractsGoods(contract, item, out goods);
            return result;
        }

        public static List<CONTRACTS_GOODS> FindContractsGoods(CONTRACTS_WITH_GOODS contract, IContractsGoodsDocItem item)
        {
            return contract.Goods.FindAll(delegate(CONTRACTS_GOODS cg)
                    {
                        // && binds tighter than ||. A line with IS_TRADE_NAME false therefore
                        // matches by ID_GOODS, and a line with IS_TRADE_NAME true matches by
                        // GOODS_NAME.
                        if (!cg.IS_TRADE_NAME && cg.ID_GOODS == item.ID_GOODS || cg.IS_TRADE_NAME && cg.GOODS_NAME == item.GOODS_NAME)
                            return true;
                        return false;
                    });
        }
        public static BindState Bind(CONTRACTS_WITH_GOODS contract, IContractsGoodsDocItem item)
        {
            // The item is bound to null before anything else. Every outcome other than Found
            // therefore leaves it with that null binding and not a stale one.
            item.Bind(null);

            if (contract == null)
                return BindState.NoContract;

            if (contract.Goods == null || contract.Goods.Count == 0)
                return BindState.NoGoodsInContract;

            List<CONTRACTS_GOODS> found = FindContractsGoods(contract, item);

            if (found.Count == 1)
            {
                item.Bind(found[0]);
                return BindState.Found;
            }
            if (found.Count == 0)
                return BindState.NotFound;

            //при нескольких вариантах придется конкретизировать в зависимости от строки документа
            //в идеале такого происходить не должно
            using (ContractsGoodsBindForm form = new ContractsGoodsBindForm())
            {
                // The form is closed or cancelled, or confirmed with nothing chosen. Both cases
                // return CancelBind, and the item keeps its null binding.
                form.Init(item, found);
                if (form.ShowDialog() != DialogResult.OK)
                    return BindState.CancelBind;

                if (form.Selected == null)
                    return BindState.CancelBind;

                item.Bind(form.Selected);
                return BindState.Found;
            }    
        }
    }

    /// <summary>
    /// Editable copy of a contract goods line with a Selected flag, used as a row in a table
    /// editor.
    /// </summary>
    class SelectableContractsGoods : CONTRACTS_GOODS, ralraRex.MetaData.Core.MetaGe.ITableEditorItem
    {
        private bool selected = false;
        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        public SelectableContractsGoods()
        {
        }

        private CONTRACTS_GOODS goods;
        public CONTRACTS_GOODS Goods
        {
            get { return goods; }
        }

        /// <summary>
        /// Only the nine assigned properties are copied. The wrapped original stays reachable
        /// through Goods, so a choice can be mapped back to it.
        /// </summary>
        public SelectableContractsGoods(CONTRACTS_GOODS goods)
        {
            this.goods = goods;

            DATE_DELETED = this.goods.DATE_DELETED;
            GOODS_NAME = this.goods.GOODS_NAME;
            ID_CONTRACTS_GLOBAL = this.goods.ID_CONTRACTS_GLOBAL;
            ID_CONTRACTS_GOODS_GLOBAL = this.goods.ID_CONTRACTS_GOODS_GLOBAL;
            ID_GOODS = this.goods.ID_GOODS;
            IS_TRADE_NAME = this.goods.IS_TRADE_NAME;
            PRICE = this.goods.PRICE;
            QUANTITY = this.goods.QUANTITY;
            QUANTITY_MOVE = this.goods.QUANTITY_MOVE;
        }

        /// <summary>
        /// Quantity still available on the line, for example QUANTITY 10 minus QUANTITY_MOVE 4
        /// gives 6.
        /// </summary>
        public decimal QUANTITY_REM
        {
            get { return this.QUANTITY - this.QUANTITY_MOVE; }
        }
    }
}
