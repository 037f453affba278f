/*
 * Flags an invoice item whose actual quantity is negative, setting both an item message and a
 * summary message looked up by key; zero passes.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidFactQtyValidationError : BaseSummaryValidationError
    {
        public InvalidFactQtyValidationError(INVOICE_ITEM item)
        {
            // Если фактическое количество меньше 0, то выводим сообщение об ошибке

            if (item.FACT_QTY < 0)
            {
                _message = SysMessage.GetMessage("INVOICE_INVALID_FACT_QTY_VALIDATION");
                _summaryMessage = SysMessage.GetMessage("INVOICE_INVALID_FACT_QTY_VALIDATION_S");
            }
        }
    }
}
