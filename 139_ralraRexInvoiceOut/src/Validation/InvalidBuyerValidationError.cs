/*
 * Reports a missing buyer when the invoice's ID_PAYER is zero or negative.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.InvoiceOut.Validation
{
    class InvalidBuyerValidationError : BaseValidationError
    {
        public InvalidBuyerValidationError(INVOICE_OUT obj)
        {
            if (obj.ID_PAYER <= 0)
            {
                _message = "Не выбран покупатель";
            }
        }
    }
}
