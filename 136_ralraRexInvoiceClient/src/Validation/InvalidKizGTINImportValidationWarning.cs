/*
 * Import warning whose message is exactly the text given by the caller.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidKizGTINImportValidationWarning : BaseValidationWarning
    {
        public InvalidKizGTINImportValidationWarning(string errors)
        {
            _message = errors;
        }
    }
}
