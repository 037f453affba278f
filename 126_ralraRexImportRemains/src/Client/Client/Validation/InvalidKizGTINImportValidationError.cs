/*
 * Summary validation error that carries the passed text as its message via the inherited _message
 * field.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ImportRemains.Client.Client.Validation
{
    internal class InvalidKizGTINImportValidationError : BaseSummaryValidationError
    {
        public InvalidKizGTINImportValidationError(string errors)
        {
            _message = errors;
        }
    }
}
