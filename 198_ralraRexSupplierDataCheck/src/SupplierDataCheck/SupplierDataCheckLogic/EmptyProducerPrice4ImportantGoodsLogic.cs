/*
 * Flags an item whose goods record is marked important but whose producer price is zero or
 * negative, by setting both the detailed and the summary message on the shared messages object,
 * which is left untouched otherwise.
 */
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic {
    internal class EmptyProducerPrice4ImportantGoodsLogic : BaseSupplierDataCheckLogic {
        public override void InnerCheck(
            ISupplierDataCheckEnvironment environment,
            ISupplierDataCheckItem item,
            SupplierDataCheckValidationState state,
            SupplierDataCheckMessages checkMessages,
            IEntityCache cache)
        {
            var goods = cache.GetEntity<SupplierDataCheckGoods>(item.IdGoods);
            // A producer price of exactly 0 counts as empty, as does any negative value, and goods
            // not marked important are never flagged.
            if (goods.Important && item.ProducerPrice <= 0) {
                checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_EMPTY_PRODUCER_PRICE_4_IMPORTANT_GOODS");
                checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_EMPTY_PRODUCER_PRICE_4_IMPORTANT_GOODS_S");
            }
        }
    }
}
