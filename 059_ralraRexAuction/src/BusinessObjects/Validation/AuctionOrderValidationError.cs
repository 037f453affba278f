/*
 * Picks one validation message for an order by running four checks: store, supplier, supply date
 * and status.
 */
using System;

using ralraRex.CommonEx.Base.Validation;


namespace ralraRex.Auction.BusinessObjects.Validation
{
    class AuctionOrderValidationError : BaseValidationError
    {
        public AuctionOrderValidationError(AUCTION_ORDER obj)
        {
            if (obj.ID_STORE == 0)
            {
                _message = "Не указан склад";
            }

            if (obj.ID_SUPPLIER == 0)
            {
                _message = "Не указан поставщик";
            }

            if (obj.SUPPLY_DATE <= DateTime.MinValue)
            {
                _message = "Не указана дата поставки";
            }

            // Each failing check overwrites _message, so the last failing check decides the
            // message. Status must exactly match one of three values.
            if (obj.STATUS != "В РАБОТЕ" && obj.STATUS != "ОТМЕНЕНА" && obj.STATUS != "ВЫПОЛНЕНА")
            {
                _message = "Ошибочный статус заявки";
            }
        }
    }
}
