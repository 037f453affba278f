/*
 * Per-line summary error when a line's lot belongs to a store other than the bill's store. Lines
 * with an empty lot id are not checked, whatever store they carry.
 */
using System;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;

namespace ralraRex.InvoiceOut.Bill.New.Client.Validation
{
    class InvalidLotStoreValidationError : BaseSummaryValidationError
    {
        public InvalidLotStoreValidationError(BILL obj, BILL_ITEM item)
        {
            if (item.ID_LOT_GLOBAL != Guid.Empty &&
                item.ID_STORE != obj.ID_STORE)
            {
                _message = "Партия не принадлежит выбранному складу";
                _summaryMessage = "Некоторые партии не принадлежат выбранному складу";
            }
        }
    }
}
