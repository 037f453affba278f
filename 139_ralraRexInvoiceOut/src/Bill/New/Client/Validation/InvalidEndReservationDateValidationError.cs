/*
 * Validation error for a missing reservation end date. Only the date part is compared with
 * DateTime.MinValue, so a time of day on that day still counts as missing.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;
using System;

namespace ralraRex.InvoiceOut.Bill.New.Client.Validation
{
    class InvalidEndReservationDateValidationError : ralraRex.CommonEx.Base.Validation.BaseValidationError
    {
        public InvalidEndReservationDateValidationError(BILL obj)
        {
            if (obj.END_RESERVATION_DATE.Date == DateTime.MinValue)
            {
                _message = "Не указана дата окончания срока резервирования!";
            }
        }
    }
}
