/*
 * Flags an attribute whose TYPE is exactly "ENUM" but has no enumeration items, by setting
 * _message once in the constructor.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.Attribute.Validation
{
    class InvalidEnumValuesValidationError: BaseValidationError
    {
        public InvalidEnumValuesValidationError(ATTRIBUTE obj)
        {
            if(obj.TYPE == "ENUM")
            {
                // A null Items list and an empty one count equally as missing.
                if(obj.Items == null || obj.Items.Count == 0)
                {
                    _message = "Не заданы перечисления.";
                }
            }        
        }
    }
}
