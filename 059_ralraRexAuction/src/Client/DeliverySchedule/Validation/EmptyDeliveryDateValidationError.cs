/*
 * Validation error for a delivery schedule entry with no delivery date: a DELIVERY_DATE equal to
 * DateTime.MinValue sets the message, and any other date leaves it unset.
 */
using ralraRex.Auction.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Auction.Client.DeliverySchedule.Validation
{
    internal class EmptyDeliveryDateValidationError : BaseValidationError
    {
        public EmptyDeliveryDateValidationError(AUCTION_DELIVERY_SCHEDULE obj)
        {
            if (obj.DELIVERY_DATE == System.DateTime.MinValue)
            {
                _message = "Не указана дата поставки";
            }
        }
    }
}
