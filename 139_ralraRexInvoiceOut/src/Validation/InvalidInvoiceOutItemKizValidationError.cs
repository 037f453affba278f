/*
 * Runs the shared KizEntityValidate check on one invoice item, which writes the item and summary
 * messages directly. The check is skipped when the invoice's store cannot be loaded or is a
 * hospital pharmacy.
 */
using System.Collections.Generic;

using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.InvoiceOut.Validation
{
    class InvalidInvoiceOutItemKizValidationError : BaseSummaryValidationError
    {

        public InvalidInvoiceOutItemKizValidationError(INVOICE_OUT obj, INVOICE_OUT_ITEM item)
        {
            STORE store = new Dictionary.Server.STORE_BL().Load(obj.ID_STORE) as STORE;
            if(store != null && !store.IS_HOSPITAL_APTEKA)
            {
                ralraRex.Kiz.Presentations.BasePresentations.GTINUtilsEx.KizEntityValidate<INVOICE_OUT_ITEM>(Kiz.Extensions.Bases.Kz.UI,
                    item, ref _message, ref _summaryMessage);
            }
        }
    }
}
