/*
 * Flags an item of important goods whose retail price with VAT, rescaled by Denominator over
 * Numerator, is above the goods' positive maximum sale price, writing both messages into the
 * shared messages object.
 */
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic {
    internal class MaxPrice4ImportantGoodsLogic : BaseSupplierDataCheckLogic {
        public override void InnerCheck(
            ISupplierDataCheckEnvironment environment,
            ISupplierDataCheckItem item,
            SupplierDataCheckValidationState state,
            SupplierDataCheckMessages checkMessages,
            IEntityCache cache)
        {
            var goods = cache.GetEntity<SupplierDataCheckGoods>(item.IdGoods);
            // For example, 50 with Denominator 10 and Numerator 2 gives 50 × 10 / 2 = 250; a
            // Numerator of 0 makes the decimal division throw DivideByZeroException.
            decimal price = item.RetailPriceVat * item.Denominator / item.Numerator;
            // A MaxPriceSal of zero or less turns the check off, and a price equal to the maximum
            // passes.
            if (goods.MaxPriceSal > 0 && price > goods.MaxPriceSal && goods.Important) {
                checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_MAX_PRICE_4_IMPORTANT_GOODS");
                checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_MAX_PRICE_4_IMPORTANT_GOODS_S");
            }
        }
    }
}
