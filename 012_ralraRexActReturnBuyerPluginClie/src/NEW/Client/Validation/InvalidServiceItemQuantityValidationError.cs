/*
 * Lines with ID_GOODS zero are treated as services and must return exactly MAX_RETURN_QTY. With
 * max 2, a quantity of 1 or 3 fails; goods lines are not checked.
 */
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation
{
    internal class InvalidServiceItemQuantityValidationError : BaseSummaryValidationError
    {
        public InvalidServiceItemQuantityValidationError(ACT_RETURN_FROM_BUYER_ITEM item)
        {
            if ((item.ID_GOODS == 0) && (item.QUANTITY != item.MAX_RETURN_QTY))
            {
                _message = "Услуги должны возвращаться полностью";
                _summaryMessage = "Услуги должны возвращаться полностью";
            }
        }
    }
}
