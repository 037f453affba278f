/*
 * Validation error that sets its message only when the document date equals DateTime.MinValue,
 * which is treated here as unfilled.
 */
using System;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;

namespace ralraRex.InvoiceOut.Bill.New.Client.Validation
{
    class InvalidDocDateValidationError : BaseValidationError
    {
        public InvalidDocDateValidationError(BILL obj)
        {
            if (obj.DOC_DATE == DateTime.MinValue)
                _message = "Не заполенена дата документа";
        }
    }
}
