/*
 * Import error whose message is exactly the text given by the caller.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidKizGTINImportValidationError : BaseValidationError
    {
        public InvalidKizGTINImportValidationError(string errors)
        {
            _message = errors;
        }
    }
}
