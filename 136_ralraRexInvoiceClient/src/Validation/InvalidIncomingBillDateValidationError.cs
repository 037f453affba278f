/*
 * Rejects an incoming bill date later than midnight on 1 January 2100. That exact instant and
 * every date through 2099 pass, as does an unset DateTime.MinValue.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidIncomingBillDateValidationError : BaseValidationError
    {
        public InvalidIncomingBillDateValidationError(INVOICE invoice)
        {
            // Если «Дата» тома документа б/н - проставить включительно по 2099 год.

            if (invoice.INCOMING_BILL_DATE > new DateTime(2100, 1, 1))
            {
                _message = SysMessage.GetMessage("INVOICE_INVALID_INCOMING_BILL_DATE_VALIDATION");
            }
        }
    }
}
