/*
 * Flags an MKB10 object whose NAME is empty.
 */
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.MKB10.Validation
{
    internal class InvalidNameValidationError : BaseValidationError
    {
        public InvalidNameValidationError(MKB10Object obj)
        {
            // Only the exact empty string counts; a null or whitespace name passes.
            if (obj.NAME == string.Empty)
                _message = "Не задано наименование";
        }
    }
}
