/*
 * Per-line summary error. It sets its line message and its summary message only when BillItemUtils
 * finds another line of the bill that duplicates the given item.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;

namespace ralraRex.InvoiceOut.Bill.New.Client.Validation
{
    class DuplicateGoodsValidationError : BaseSummaryValidationError
    {
        public DuplicateGoodsValidationError(BILL obj, BILL_ITEM item)
        {
            BILL_ITEM dup;
            if (BillItemUtils.IsDuplicateItem(obj, item, out dup))
            {
                _message = "Товар подобран в документ несколько раз";
                _summaryMessage = "Некоторые товары подобраны в документ несколько раз";
            }
        }
    }
}
