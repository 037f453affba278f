/*
 * Checks whether a store may be used when an invoice's store is changed. Each method builds the
 * same store-change validation error for the given store. StoreChangeValidation passes it to the
 * shared warning and error check, and the HasError overloads only test whether the error produced
 * a message.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Invoice.Client.Validation;

namespace ralraRex.Invoice.Client.Actions
{
  public class StoreChangeAction
  {
    public static bool StoreChangeValidation(long idStore)
    {
      ValidationArgs validationArgs = new ValidationArgs(idStore);
      validationArgs.AddError(new InvalidInvoiceChangeStoreValidationError(idStore));

      return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(validationArgs);
    }

    public static bool HasError(long idStore)
    {
      InvalidInvoiceChangeStoreValidationError storeValidationError = 
        new InvalidInvoiceChangeStoreValidationError(idStore);

      // A null, empty or whitespace message counts as no error, so false is returned.
      return !string.IsNullOrWhiteSpace(storeValidationError.Message);
    }

    public static bool HasError(STORE store)
    {
      InvalidInvoiceChangeStoreValidationError storeValidationError =
        new InvalidInvoiceChangeStoreValidationError(store);

      return !string.IsNullOrWhiteSpace(storeValidationError.Message);
    }
  }
}
