/*
 * Warning for a line whose best-before date is earlier than the document date. If either date is
 * DateTime.MinValue, the check is skipped and no message is set.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;
using System;

namespace ralraRex.InvoiceOut.Bill.New.Client.Validation
{
    class InvalidBestBeforeValidationError : BaseValidationWarning
    {
        public InvalidBestBeforeValidationError(BILL obj, BILL_ITEM item)
        {
            if (item.BEST_BEFORE != DateTime.MinValue && obj.DOC_DATE != DateTime.MinValue && item.BEST_BEFORE < obj.DOC_DATE)
                _message = "У товара истек срок годности";
        }
    }
}
