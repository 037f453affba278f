/*
 * Per item: non-weighed goods need at least one unit, while weighed goods accept any positive
 * amount.
 */
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation
{
    internal class InvalidQuantityValidationError : BaseSummaryValidationError
    {
        public InvalidQuantityValidationError(ACT_RETURN_FROM_BUYER_ITEM item)
        {
            // A quantity of 0.5 fails for piece goods but passes when IS_WEIGHT is set; 0 fails
            // both.
            if ((!item.IS_WEIGHT && item.QUANTITY < 1m) || (item.IS_WEIGHT && item.QUANTITY <= 0))
            {
                _message = "Указано неверное количество товара";
                _summaryMessage = "Для некоторых строк документа указано неверное количество";
            }
        }
    }
}
