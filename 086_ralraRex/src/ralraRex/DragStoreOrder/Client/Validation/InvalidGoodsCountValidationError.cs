/*
 * A validation error that gets a message only when the order has no items; when the list is not
 * empty, the message stays unset.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.DrugStoreOrder.Server;

namespace ralraRex.DragStoreOrder.Client.Validation
{
    internal class InvalidGoodsCountValidationError : BaseValidationError
    {
        public InvalidGoodsCountValidationError(DRUG_STORE_ORDER request)
        {
            if (request.Items.Count == 0)
                _message = "Не задан список товаров заказа";
        }
    }
}
