/*
 * Flags an item whose supplier price with VAT is higher than its retail price with VAT. It returns
 * a detailed message with both prices and a short summary; otherwise both outputs stay null.
 */
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    /// <summary>
    /// Цена реализации ниже цены поставщика
    /// </summary>
    class BelowCostPriceLogic : ISupplierDataCheckLogic
    {
        #region ISupplierDataCheckLogic implementation

        public void InitParameters(ISupplierDataCheckParameter parameter)
        {
        }

        public void Check(
            ISupplierDataCheckEnvironment environment,
            ISupplierDataCheckItem item,
            SupplierDataCheckValidationState state,
            IEntityCache cache,
            out string message,
            out string summaryMessage)
        {
            message = null;
            summaryMessage = null;

            // The comparison is strict, so equal prices pass. For example, supplier 105 against
            // retail 100 fails, while 100 against 100 passes.
            if (item.SupplierPriceVat > item.RetailPriceVat)
            {
                message = SysMessage.GetMessage(
                    "DATA_CONTROL_BELOW_COST_PRICE", 
                    item.SupplierPriceVat, item.RetailPriceVat);

                summaryMessage = SysMessage.GetMessage("DATA_CONTROL_BELOW_COST_PRICE_S");
            }
        }

        #endregion
    }
}
