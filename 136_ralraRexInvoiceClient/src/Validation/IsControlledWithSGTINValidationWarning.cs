/*
 * Warning whose message comes from IsControlledWithSGTINValidator and stays null when all marked
 * items are covered.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class IsControlledWithSGTINValidationWarning : BaseValidationWarning
    {
        public IsControlledWithSGTINValidationWarning(INVOICE invoice)
        {
            IsControlledWithSGTINValidator.GetMessage(invoice, out _message);
        }
    }
}
