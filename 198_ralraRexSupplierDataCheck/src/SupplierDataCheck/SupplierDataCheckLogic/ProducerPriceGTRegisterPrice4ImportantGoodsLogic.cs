/*
 * Flags important goods whose producer price, rescaled by Denominator over Numerator, is above a
 * positive register price, setting both messages.
 */
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic {
    internal class ProducerPriceGTRegisterPrice4ImportantGoodsLogic : BaseSupplierDataCheckLogic {
        public override void InnerCheck(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state,
            SupplierDataCheckMessages checkMessages, IEntityCache cache) {
            var goods = cache.GetEntity<SupplierDataCheckGoods>(item.IdGoods);
            // For example, a producer price of 30 with Denominator 4 and Numerator 1 gives 120,
            // which is flagged against a register price of 100.
            decimal price = item.ProducerPrice * item.Denominator / item.Numerator;
            // A register price of zero or less skips the check.
            if (item.RegisterPrice < price && goods.Important && item.RegisterPrice > 0) {
                checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_PRODUCER_PRICE_GT_REGISTER_PRICE_4_IMPORTANT_GOODS");
                checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_PRODUCER_PRICE_GT_REGISTER_PRICE_4_IMPORTANT_GOODS_S");
            }
        }
    }
}
