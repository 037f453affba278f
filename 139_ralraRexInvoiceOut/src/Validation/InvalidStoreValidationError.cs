/*
 * Sets a "no store chosen" error message when the invoice's store id is zero or negative.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.InvoiceOut.Validation
{
  internal class InvalidStoreValidationError : BaseValidationError
  {
    public InvalidStoreValidationError(INVOICE_OUT obj)
    {
      if(obj.ID_STORE <= 0)
      {
        _message = @"Не выбран склад";
      }
    }
  }
}
