/*
 * Warns when the invoice document date falls on a different calendar day than today, whether
 * earlier or later.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class DocDateDiffersFromCurrentValidationWarning : BaseValidationWarning
    {
        public DocDateDiffersFromCurrentValidationWarning(INVOICE invoice)
        {
            // Both sides use .Date, so the time of day is ignored; yesterday gives 1 and tomorrow
            // gives -1.
            if (Math.Abs(DateTime.Now.Date.Subtract(invoice.DOCUMENT_DATE.Date).Days) >= 1)
            {
                _message = SysMessage.GetMessage("INVOICE_DOC_DATE_DIFFERS_FROM_CURRENT_VALIDATION");
            }
        }
    }
}
