/*
 * Validation error that sets its message when the bill's store id is zero or negative.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;

namespace ralraRex.InvoiceOut.Bill.New.Client.Validation
{
    class InvalidStoreValidationError : BaseValidationError
    {
        public InvalidStoreValidationError(BILL obj)
        {
            if (obj.ID_STORE <= 0)
                _message = "Не выбран склад";
        }
    }
}
