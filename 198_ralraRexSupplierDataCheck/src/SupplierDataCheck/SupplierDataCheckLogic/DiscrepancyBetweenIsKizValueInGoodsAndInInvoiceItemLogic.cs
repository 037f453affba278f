/*
 * Compares the IsKiz flag on a document item with the IsKiz flag of the goods record fetched from
 * the entity cache by the item's goods id. On a mismatch it writes a message and a summary into
 * the shared messages object. It runs only after BaseSupplierDataCheckLogic.Check has passed its
 * source and store filters.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    using ralraRex.CommonEx;
    using ralraRex.SupplierDataCheck.Interfaces;
    using ralraRex.SupplierDataCheck.Models;

    /// <summary>
    /// Расхождение между IsKiz и IsKiz из Goods и InvoiceItem
    /// </summary>
    internal class DiscrepancyBetweenIsKizValueInGoodsAndInInvoiceItemLogic : BaseSupplierDataCheckLogic
    {
        /// <summary>
        /// Внутренний метод проверки
        /// </summary>
        /// <param name="environment">окружение</param>
        /// <param name="item">элемент</param>
        /// <param name="state">состоняние</param>
        /// <param name="checkMessages">проверенные сообщения</param>
        /// <param name="cache">кэширование</param>
        public override void InnerCheck(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, SupplierDataCheckMessages checkMessages, IEntityCache cache)
        {
            // The goods entity comes from the cache passed into Check, keyed by the item's
            // IdGoods.
            var dataCheckGoods = cache.GetEntity<SupplierDataCheckGoods>(item.IdGoods);
            if (item.IsKiz != dataCheckGoods.IsKiz)
            {
                // Both texts are set together, so the base Check hands them back to its caller as
                // a pair.
                checkMessages.Message =
                    SysMessage.GetMessage("DATA_CONTROL_DISCREPANCY_BETWEEN_ISKIZ_VALUE_IN_GOODS_AND_IN_INVOICE_ITEM");
                checkMessages.SummaryMessage =
                    SysMessage.GetMessage("DATA_CONTROL_DISCREPANCY_BETWEEN_ISKIZ_VALUE_IN_GOODS_AND_IN_INVOICE_ITEM_S");
            }
        }
    }
}
