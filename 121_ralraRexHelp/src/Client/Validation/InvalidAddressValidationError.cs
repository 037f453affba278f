// Written for the build: the class was missing from the first commit; HelpController checks the
// address with it beside the other fields of a request.
using ralraRex.Help.BusinessObjects;

namespace ralraRex.Help.Client.Validation
{
    using Help = ralraRex.Help.BusinessObjects.Help;
    class InvalidAddressValidationError : ralraRex.CommonEx.Base.Validation.BaseValidationError
    {
        public InvalidAddressValidationError(Help item)
        {
            if (string.IsNullOrEmpty(item.Address))
            {
                _message = "Не задан адрес";
            }
        }
    }
}
