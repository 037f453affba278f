/*
 * A per-item validation error that sets both a line message and a summary message when the
 * quantity is zero or negative; any other quantity leaves both unset.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.DrugStoreOrder.Server;

namespace ralraRex.DragStoreOrder.Client.Validation
{
    internal class InvalidQuantityValidationError : BaseSummaryValidationError
    {
        public InvalidQuantityValidationError(DRUG_STORE_ORDER_ITEM item)
        {
            if (item.Quantity <= 0)
            {
                _message = "Указано неверное количество товара";
                _summaryMessage = "Для некоторых строк заказа указано неверное количество товара";
            }
        }
    }
}
