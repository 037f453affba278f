/*
 * Validation error for a delivery schedule entry whose QUANTITY is exactly 0; any other value,
 * including a negative one, leaves the message unset.
 */
using ralraRex.Auction.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Auction.Client.DeliverySchedule.Validation
{
    internal class EmptyQuantityValidationError : BaseValidationError
    {
        public EmptyQuantityValidationError(AUCTION_DELIVERY_SCHEDULE obj)
        {
            if (obj.QUANTITY == 0)
            {
                _message = "Не указано количество";
            }
        }
    }
}
