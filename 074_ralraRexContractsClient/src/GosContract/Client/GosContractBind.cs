/*
 * Links a document item to a goods line of a contract. GetGoods checks an item's existing link.
 * GetVariants lists candidate lines according to each line's control type. Bind searches those
 * candidates: it links the only one automatically, or lets the user pick among several in a modal
 * form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Contracts.Client.GosContract.BusinessObject;

namespace ralraRex.Contracts.Client.GosContract.Client
{
    public class GosContractBind
    {
        /// <summary>
        /// Returns Unbind when the item has no goods id, and Invalid when the id names no contract
        /// line or the line's control-type fields differ from the item's. Otherwise it returns
        /// Bind, with the line in found.
        /// </summary>
        public static GosContractGoodsSearchResult GetGoods(GOS_CONTRACT contract, IGosContractDocItem item, out GOS_CONTRACT_GOODS found)
        {
            found = null;

            if (item.ID_GOS_CONTRACT_GOODS == Guid.Empty) return GosContractGoodsSearchResult.Unbind;
            found = contract.Goods.Find(goods => goods.ID_GOS_CONTRACT_GOODS == item.ID_GOS_CONTRACT_GOODS);

            if ((found == null) ||
                ((found.ControlType == GosContractGoodsContolType.LS) && (found.ID_GOODS != item.ID_GOODS)) ||
                ((found.ControlType == GosContractGoodsContolType.TN) && (found.GOODS != item.GOODS_NAME)) ||
                ((found.ControlType == GosContractGoodsContolType.MNN) && ((found.MNN != item.MNN) || (found.DOSAGE != item.DOSAGE))))
            {
                return GosContractGoodsSearchResult.Invalid;
            }

            return GosContractGoodsSearchResult.Bind;
        }

        /// <summary>
        /// LS compares goods ids, TN compares names, and MNN compares both MNN and dosage; an
        /// unknown control type throws.
        /// </summary>
        public static List<GOS_CONTRACT_GOODS> GetVariants(GOS_CONTRACT contract, IGosContractDocItem item)
        {
            return contract.Goods.FindAll(goods =>
            {
                switch (goods.ControlType)
                {
                    case GosContractGoodsContolType.LS:
                        return goods.ID_GOODS == item.ID_GOODS;
                    case GosContractGoodsContolType.TN:
                        return goods.GOODS == item.GOODS_NAME;
                    case GosContractGoodsContolType.MNN:
                        return goods.MNN == item.MNN && goods.DOSAGE == item.DOSAGE;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            });
        }

        public static GosContractBindState Bind(GOS_CONTRACT contract, IGosContractDocItem item)
        {
            // Called with a null line before any search; a null contract then returns Bind without
            // searching.
            item.Bind(contract, null);

            if (contract is null) return GosContractBindState.Bind;

            var variants = GetVariants(contract, item);
            if (variants.Count == 0) return GosContractBindState.NotFound;
            if (variants.Count == 1)
            {
                item.Bind(contract, variants[0]);
                return GosContractBindState.Bind;
            }

            // With several candidates, closing the form without OK gives Cancel, and OK with no
            // selection gives NotFound.
            using (var form = new GosContractGoodsBindForm(item, variants))
            {
                if (form.ShowDialog() != DialogResult.OK) return GosContractBindState.Cancel;

                if (form.Selected is null) return GosContractBindState.NotFound;

                item.Bind(contract, form.Selected);

                return GosContractBindState.Bind;
            }
        }
    }
}
