/*
 * Summary error with messages from InvalidKizValidator; both stay null when the code count matches
 * the quantity.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidKizValidationError : BaseSummaryValidationError
    {
        public InvalidKizValidationError(INVOICE_ITEM item)
        {
            InvalidKizValidator.GetMessage(item, out _message, out _summaryMessage);
        }
    }
}
