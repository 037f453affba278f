/*
 * Rejects an incoming document date after midnight on 1 January 2100, so any date through the end
 * of 2099 is accepted, and an unset date also passes.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidIncomingDocDateValidationError : BaseValidationError
    {
        public InvalidIncomingDocDateValidationError(INVOICE invoice)
        {
            // Если «Вх. док. дата» тома документа б/н - проставить включительно по 2099 год.

            if (invoice.INCOMING_DATE > new DateTime(2100, 1, 1))
            {
                _message = SysMessage.GetMessage("INVOICE_INVALID_INCOMING_DOC_DATE_VALIDATION");
            }
        }
    }
}
