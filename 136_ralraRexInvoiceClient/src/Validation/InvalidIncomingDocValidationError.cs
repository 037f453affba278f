/*
 * Requires an incoming document number and date only when the INCOMING_DOCUMENT_IS_REQUIRED system
 * option reads as true. In that case, a null or empty number or a DateTime.MinValue date produces
 * an error.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidIncomingDocValidationError : BaseValidationError
    {
        public InvalidIncomingDocValidationError(INVOICE invoice)
        {
            var invoiceMandatory = SysOption.GetValue("INCOMING_DOCUMENT_IS_REQUIRED").GetBool();

            if (invoiceMandatory)
            {
                if (string.IsNullOrEmpty(invoice.INCOMING_NUMBER) || invoice.INCOMING_DATE == DateTime.MinValue)
                {
                    _message = SysMessage.GetMessage("INVOICE_INVALID_INCOMING_DOC_VALIDATION");
                }
            }
        }
    }
}
