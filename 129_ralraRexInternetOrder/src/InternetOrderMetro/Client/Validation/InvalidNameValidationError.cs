// Written for the build: missing from the first commit; the same check as the other dictionaries'.
using ralraRex.InternetOrder.InternetOrderMetro.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.InternetOrder.InternetOrderMetro.Client.Validation
{
    /// <summary>
    /// Holds the missing-name message; the message is set only when the item's NAME is null or
    /// empty.
    /// </summary>
    internal class InvalidNameValidationError : BaseValidationError
    {
        public InvalidNameValidationError(ralraRex.InternetOrder.InternetOrderMetro.BusinessObjects.InternetOrderMetro item)
        {
            if (string.IsNullOrEmpty(item.NAME))
            {
                _message = "Не задано имя";
            }
        }
    }
}
