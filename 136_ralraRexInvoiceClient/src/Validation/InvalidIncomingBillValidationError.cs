/*
 * Requires both an incoming bill number and date when the invoice business layer's
 * InvoiceMandatory check returns true for this invoice; otherwise nothing is checked.
 */
using System;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.Server;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidIncomingBillValidationError : BaseValidationError
    {
        public InvalidIncomingBillValidationError(INVOICE invoice)
        {
            //проверка на то, что новый механзим подтверждения или уже подтвержден, заполнение документа: дата и номер, обязательны
            bool invoiceMandatory = new INVOICE_BL().InvoiceMandatory(invoice);

            if (invoiceMandatory)
            {
                // A null or empty number, or a date left at DateTime.MinValue, counts as missing.
                if (string.IsNullOrEmpty(invoice.INCOMING_BILL_NUMBER) || invoice.INCOMING_BILL_DATE == DateTime.MinValue)
                {
                    _message = SysMessage.GetMessage("INVOICE_INVALID_INCOMING_BILL_VALIDATION");
                }
            }
        }
    }
}
