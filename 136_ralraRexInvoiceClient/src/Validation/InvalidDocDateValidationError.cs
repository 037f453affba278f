using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidDocDateValidationError : BaseValidationError
    {
        public InvalidDocDateValidationError(INVOICE invoice)
        {
            // Если в документе дата документа не указана, то выводим сообщение об ошибке

            if (invoice.DOCUMENT_DATE == DateTime.MinValue)
            {
                _message = SysMessage.GetMessage("INVOICE_INVALID_DOC_DATE_VALIDATION");
            }
        }
    }
}
