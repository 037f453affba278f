/*
 * Flags an item whose quantity exceeds its remains; equal values pass, and both messages carry the
 * same text.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut;
using ralraRex.Dictionary.Server;

namespace ralraRex.InvoiceOut.Validation
{
    class InvalidLotRemainsValidationError : BaseSummaryValidationError
    {
        public InvalidLotRemainsValidationError(INVOICE_OUT obj, INVOICE_OUT_ITEM item)
        {
            if (item.QUANTITY > item.REMAINS)
            {
                _message = "Недостаточно товара на складе";
                _summaryMessage = "Недостаточно товара на складе";
            }
        }
    }
}
