/*
 * Flags an MKB10 object whose CODE is empty.
 */
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.MKB10.Validation
{
    internal class InvalidCodeValidationError : BaseValidationError
    {
        public InvalidCodeValidationError(MKB10Object obj)
        {
            // Only the exact empty string sets the message; null or whitespace does not.
            if (obj.CODE == string.Empty)
            {
                _message = "Не задан код";
            }
        }
    }
}
