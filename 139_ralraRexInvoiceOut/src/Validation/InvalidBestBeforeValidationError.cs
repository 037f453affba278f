/*
 * Reports an expired item as a summary error, setting both messages when
 * InvalidBestBeforeValidationLogic.IsValid rejects it. Items with no best-before date pass that
 * check.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut;

namespace ralraRex.InvoiceOut.Validation
{
    class InvalidBestBeforeValidationError : BaseSummaryValidationError
    {
        public InvalidBestBeforeValidationError(INVOICE_OUT obj, INVOICE_OUT_ITEM item)
        {
            if (!InvalidBestBeforeValidationLogic.IsValid(obj, item))
            {
                _message =  "У товара истек срок годности";
                _summaryMessage = "У некоторых товаров истек срок годности";
            }
        }   
    }
}
