/*
 * Per item: a line with a lot and a positive goods id must carry the document's store.
 */
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation
{
    internal class InvalidStoreValidationError : BaseSummaryValidationError
    {
        public InvalidStoreValidationError(ACT_RETURN_FROM_BUYER obj, ACT_RETURN_FROM_BUYER_ITEM item)
        {
            // Lines without a lot and service lines skip the check. Unlike
            // AmbiguousStoreValidationError, an item store of 0 still counts as different here.
            if (item.ID_LOT_GLOBAL != System.Guid.Empty &&
                item.ID_GOODS > 0 &&                 
                item.ID_STORE != obj.ID_STORE)
            {
                _message = "Партия не принадлежит выбранному складу";
                _summaryMessage = "Некоторые партии не принадлежат выбранному складу";
            }
        }
    }
}
