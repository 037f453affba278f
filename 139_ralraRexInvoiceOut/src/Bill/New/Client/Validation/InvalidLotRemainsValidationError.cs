/*
 * Per-line summary error for a quantity above the lot remains. Lines without a lot id are skipped,
 * and an equal quantity passes, e.g. 5 ordered with 5 left.
 */
using System;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;

namespace ralraRex.InvoiceOut.Bill.New.Client.Validation
{
    class InvalidLotRemainsValidationError : BaseSummaryValidationError
    {
        public InvalidLotRemainsValidationError(BILL_ITEM item)
        {
            if (item.ID_LOT_GLOBAL != Guid.Empty && item.QUANTITY > item.REMAIN)
            {
                _message = "Недостаточно товара на складе";
                _summaryMessage = "Недостаточно товара на складе";
            }
        }
    }
}
