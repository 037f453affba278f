/*
 * A validation error whose message is set only when the state's name is null or empty, otherwise
 * left as the base class leaves it.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.InternetOrder.InternetOrderState.Client.Validation
{
    using ralraRex.InternetOrder.InternetOrderState.BusinessObjects;

    class InvalidNameValidationError : BaseValidationError
    {
        public InvalidNameValidationError(InternetOrderState item)
        {
            if (string.IsNullOrEmpty(item.NAME))
            {
                _message = "Не задано имя";
            }
        }
    }
}
