/*
 * Validation error that gets a message only when the item's NAME is null or empty; for any other
 * name the message is left unset.
 */
using ralraRex.InternetOrder.InternetOrderDeliveryTime.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.InternetOrder.InternetOrderDeliveryTime.Client.Validation
{
    internal class InvalidNameValidationError : BaseValidationError
    {
        public InvalidNameValidationError(ralraRex.InternetOrder.InternetOrderDeliveryTime.BusinessObjects.InternetOrderDeliveryTime item)
        {
            if (string.IsNullOrEmpty(item.NAME))
            {
                _message = "Не задано имя";
            }
        }
    }
}
