/*
 * Compares the supplier markup of goods marked IsZnvls with the maximum percent of the adprice
 * scale returned by the inherited GetScale. It overrides Check directly instead of InnerCheck, and
 * returns its messages through out parameters that stay null when nothing is reported.
 */
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic {
    internal class SupplierAdpriceOverMax4ImportantGoodsLogic : AdpriceScaleBaseLogic {
        public override void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state,
            IEntityCache cache, out string message, out string summaryMessage) {
            message = null;
            summaryMessage = null;

            // Only the Invoice and InvoiceOut sources are checked, and only when Parameter has a
            // positive Id.
            if ((environment.Source != SupplierDataCheckSource.Invoice && environment.Source != SupplierDataCheckSource.InvoiceOut)
                || Parameter.Id <= 0) {
                return;
            }

            var goods = cache.GetEntity<GoodsProjection>(item.IdGoods);
            if (!goods.IsZnvls) {
                return;
            }

            PRICING_ADPRICE_SCALE scale = GetScale(environment, item);
            // Without a scale for the item there is no limit to compare against, so nothing is
            // reported.
            if (scale == null) {
                return;
            }

            // A markup equal to MAX_PERCENT passes.
            if (item.SupplierAdprice > scale.MAX_PERCENT) {
                message = SysMessage.GetMessage("DATA_CONTROL_SUPPLIER_ADPRICE_OVER_MAX_4_IMPORTANT_GOODS", scale.MAX_PERCENT, item.SupplierAdprice);
                summaryMessage = SysMessage.GetMessage("DATA_CONTROL_SUPPLIER_ADPRICE_OVER_MAX_4_IMPORTANT_GOODS_S");
            }
        }
    }
}
