/*
 * Summary error for an item whose quantity is zero or negative.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidQuantityValidationError : BaseSummaryValidationError
    {
        public InvalidQuantityValidationError(INVOICE_ITEM item)
        {
            // Zero fails too, so an item must have a quantity strictly above 0.
            if (item.QUANTITY <= 0)
            {
                _message = SysMessage.GetMessage("INVOICE_INVALID_QUANTITY_VALIDATION");
                _summaryMessage = SysMessage.GetMessage("INVOICE_INVALID_QUANTITY_VALIDATION_S");
            }
        }
    }
}
