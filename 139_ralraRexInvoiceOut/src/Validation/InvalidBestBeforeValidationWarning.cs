/*
 * Warning counterpart of the expired-item error: it runs the same IsValid check but sets a single
 * message with no summary text.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut;

namespace ralraRex.InvoiceOut.Validation
{
    class InvalidBestBeforeValidationWarning : BaseValidationWarning
    {
        public InvalidBestBeforeValidationWarning(INVOICE_OUT obj, INVOICE_OUT_ITEM item)
        {
            if (!InvalidBestBeforeValidationLogic.IsValid(obj, item))
            {
                _message = "У товара истек срок годности";
            }
        }
    }
}
