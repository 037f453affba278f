/*
 * Per-line summary error for a quantity of zero or less. It sets both a line message and a summary
 * message, so only strictly positive quantities pass.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;

namespace ralraRex.InvoiceOut.Bill.New.Client.Validation
{
    class InvalidQuantityValidationError : BaseSummaryValidationError
    {
        public InvalidQuantityValidationError(BILL_ITEM item)
        {
            if (item.QUANTITY <= 0)
            {
                _message = "Указано неверное количество товара";
                _summaryMessage = "Для некоторых строк документа указано неверное количество товара";
            }
        }
    }
}
