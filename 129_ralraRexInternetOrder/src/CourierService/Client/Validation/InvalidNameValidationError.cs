/*
 * A validation error whose message is set only when the courier service's NAME is null or empty;
 * for any other name the message is left unset.
 */
using System;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InternetOrder.CourierService.BusinessObjects;

namespace ralraRex.InternetOrder.CourierService.Client.Validation
{
    class InvalidNameValidationError : BaseValidationError
    {
        public InvalidNameValidationError(CourierService.BusinessObjects.CourierService item)
        {
            if (String.IsNullOrEmpty(item.NAME))
                _message = "Не задано имя";
        }
    }
}
