/*
 * Flags an item whose supplier uses VAT but whose supplier VAT rate differs from the goods' VAT
 * rate, putting the goods rate and then the supplier rate into the detailed message.
 */
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic {
    internal class SupplierVatDiffersGoodsVatLogic : BaseSupplierDataCheckLogic {
        public override void InnerCheck(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state,
            SupplierDataCheckMessages checkMessages, IEntityCache cache) {
            var goods = cache.GetEntity<SupplierDataCheckGoods>(item.IdGoods);
            // When the supplier does not use VAT, the item is never flagged, whatever its
            // SupplierVat holds.
            if (item.SupplierUseVat && item.SupplierVat != goods.GoodsVat) {
                checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_SUPPLIER_GOODS_VAT_DIFFERS_GOODS_VAT", goods.GoodsVat, item.SupplierVat);
                checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_SUPPLIER_GOODS_VAT_DIFFERS_GOODS_VAT_S");
            }
        }
    }
}
