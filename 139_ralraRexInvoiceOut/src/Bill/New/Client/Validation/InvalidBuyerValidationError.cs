/*
 * Validation error that sets its message when the bill's contractor id is zero or negative, so no
 * buyer is selected.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;

namespace ralraRex.InvoiceOut.Bill.New.Client.Validation
{
    class InvalidBuyerValidationError : BaseValidationError
    {
        public InvalidBuyerValidationError(BILL obj)
        {
            if (obj.ID_CONTRACTOR <= 0)
                _message = "Не выбран покупатель";
        }
    }
}
