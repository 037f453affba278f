/*
 * Checks a supplier markup against limits set per goods group in a
 * GoodsGroupAdpriceSchemaParameter. InitParameters stores the parameter and, when it holds scales,
 * has SupplierDataChecks_BL refresh the goods groups for it. InnerCheck then gathers the scales of
 * every group the goods belong to and compares the item's markup with the lowest limit among them.
 */
using System;

using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic {
    internal class SupplierAdpriceOverMax4GoodsGroup : BaseSupplierDataCheckLogic {
        /// <summary>
        /// Null when InitParameters received a parameter of another type; InnerCheck then returns
        /// at once.
        /// </summary>
        private GoodsGroupAdpriceSchemaParameter _parameter;

        public override void InitParameters(ISupplierDataCheckParameter parameter) {
            if (parameter == null) {
                throw new ArgumentNullException("parameter");
            }

            _parameter = parameter as GoodsGroupAdpriceSchemaParameter;
            if (_parameter == null) {
                return;
            }

            // Without scales there is nothing to check, so the goods-group refresh is not run.
            if (_parameter.Scales.Count == 0) {
                return;
            }

            var repository = new SupplierDataChecks_BL();
            repository.RefreshGoodsGroups(_parameter);
        }

        public override void InnerCheck(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state,
            SupplierDataCheckMessages checkMessages, IEntityCache cache)
        {
            if (_parameter == null || _parameter.Scales.Count == 0) {
                return;
            }

            var goods = cache.GetEntity<SupplierDataCheckGoods>(item.IdGoods);
            if (goods.Groups.Count == 0) {
                return;
            }

            // A scale matches when any of the goods' groups has its IdGoodsGroup.
            var scales = _parameter.Scales.FindAll(
                scale => goods.Groups.Exists(g => g.IdGoodsGroup == scale.IdGoodsGroup));
            if (scales.Count == 0) {
                return;
            }
            
            // Ascending order puts the lowest allowed markup first; for example, scales of 15 and
            // 25 for two groups of the goods give a limit of 15, so a markup of 20 is flagged.
            scales.Sort((x, y) => x.SupplierAdprice.CompareTo(y.SupplierAdprice));
            GoodsGroupAdpriceScale max = scales[0];
            // A markup equal to the limit passes.
            if (max.SupplierAdprice < item.SupplierAdprice) {
                checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_SUPPLIER_ADPRICE_OVER_MAX_4_GOODS_GROUP", max.GoodsGroupName, max.SupplierAdprice, item.SupplierAdprice);
                checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_SUPPLIER_ADPRICE_OVER_MAX_4_GOODS_GROUP_S");
            }
        }
    }
}
