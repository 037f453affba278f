/*
 * Checks a supplier markup against limits set per goods kind in a GoodsKindAdpriceSchemaParameter.
 * InitParameters keeps the parameter only when it is of that type. InnerCheck finds the scales
 * whose kind matches the goods' kind, ignoring case, and compares the item's markup with the
 * lowest limit found, setting both messages when it is exceeded.
 */
using System;

using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic {
    internal class SupplierAdpriceOverMax4GoodsKind : BaseSupplierDataCheckLogic {
        private GoodsKindAdpriceSchemaParameter _parameter;

        public override void InitParameters(ISupplierDataCheckParameter parameter) {
            if (parameter == null) {
                throw new ArgumentNullException("parameter");
            }

            // Any other parameter type leaves this null, and InnerCheck then skips the check.
            _parameter = parameter as GoodsKindAdpriceSchemaParameter;
        }

        public override void InnerCheck(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state,
            SupplierDataCheckMessages checkMessages, IEntityCache cache)
        {
            if (_parameter == null || _parameter.Scales.Count == 0) {
                return;
            }

            var goods = cache.GetEntity<SupplierDataCheckGoods>(item.IdGoods);
            // Goods with a null or empty kind are never checked.
            if (String.IsNullOrEmpty(goods.GoodsKind)) {
                return;
            }

            var scales = _parameter.Scales.FindAll(
                scale => {
                    // A scale with a null kind is compared as an empty string, which cannot match
                    // because goods without a kind have already returned.
                    string goodsKind = scale.GoodsKind ?? String.Empty;
                    return goodsKind.Equals(
                        goods.GoodsKind, StringComparison.InvariantCultureIgnoreCase);
                });
            if (scales.Count == 0) {
                return;
            }

            // The smallest allowed markup comes first and is the one compared, so a markup equal
            // to it passes.
            scales.Sort((x, y) => x.SupplierAdprice.CompareTo(y.SupplierAdprice));
            GoodsKindAdpriceScale max = scales[0];
            if (max.SupplierAdprice < item.SupplierAdprice) {
                checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_SUPPLIER_ADPRICE_OVER_MAX_4_GOODS_KIND", goods.GoodsKind, max.SupplierAdprice, item.SupplierAdprice);
                checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_SUPPLIER_ADPRICE_OVER_MAX_4_GOODS_KIND_S");
            }
        }
    }
}
