/*
 * Per-item KIZ warning: for a loaded store not flagged IS_HOSPITAL_APTEKA, delegates to
 * GTINUtilsEx.KizEntityValidate, which may fill both the message and the summary message. When
 * obj.Store is null, nothing is checked.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.InvoiceOut.Validation
{
    class InvalidInvoiceOutItemKizValidationWarning : BaseSummaryValidationWarning
    {
        public InvalidInvoiceOutItemKizValidationWarning(INVOICE_OUT obj, INVOICE_OUT_ITEM item)
        {
            if (obj.Store != null &&
                !obj.Store.IS_HOSPITAL_APTEKA)
            {
                GTINUtilsEx.KizEntityValidate<INVOICE_OUT_ITEM>(Kz.UI, item, ref _message, ref _summaryMessage);
            }
        }
    }
}
