/*
 * Validation warning that carries the passed text as its message via the inherited _message field.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ImportRemains.Client.Client.Validation
{
    internal class InvalidKizGTINImportValidationWarning : BaseValidationWarning
    {
        public InvalidKizGTINImportValidationWarning(string errors)
        {
            _message = errors;
        }
    }
}
