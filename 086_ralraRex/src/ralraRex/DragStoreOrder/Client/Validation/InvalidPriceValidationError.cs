/*
 * A per-item validation error that sets both a line message and a summary message when the price
 * is zero or negative; any other price leaves both unset.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.DrugStoreOrder.Server;

namespace ralraRex.DragStoreOrder.Client.Validation
{
    internal class InvalidPriceValidationError : BaseSummaryValidationError
    {
        public InvalidPriceValidationError(DRUG_STORE_ORDER_ITEM item)
        {
            if (item.Price <= 0)
            {
                _message = "Указана неверная цена товара";
                _summaryMessage = "Для некоторых строк заказа указана неверная цена товара";
            }
        }
    }
}
