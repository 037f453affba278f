/*
 * Validation error for a delivery schedule entry whose ID_SUPPLIER is 0, the value
 * AuctionDeliveryForm stores when no supplier is selected.
 */
using ralraRex.Auction.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Auction.Client.DeliverySchedule.Validation
{
    internal class EmptySupplierValidationError : BaseValidationError
    {
        public EmptySupplierValidationError(AUCTION_DELIVERY_SCHEDULE obj)
        {
            if (obj.ID_SUPPLIER == 0)
            {
                _message = "Не указан поставщик";
            }
        }
    }
}
