/*
 * Reports a missing attribute name by setting _message during construction.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.Attribute.Validation
{
    class InvalidNameValidationError: BaseValidationError
    {
        public InvalidNameValidationError(ATTRIBUTE obj)
        {
            // Only the exact empty string triggers this; null or whitespace-only names pass.
            if(obj.NAME == string.Empty)
            {
                _message = "Не задано наименование.";
            }
        }
    }
}
