/*
 * Builds an error for one return item by passing Kz.UI and the item to
 * GTINUtilsEx.KizEntityValidate. That call fills the message and summary fields through ref
 * parameters; the document argument is not consulted.
 */
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation
{
    internal class InvalidActReturnFromBuyerItemKizValidationError : BaseSummaryValidationError
    {
        public InvalidActReturnFromBuyerItemKizValidationError(ACT_RETURN_FROM_BUYER obj, ACT_RETURN_FROM_BUYER_ITEM item)
        {
            GTINUtilsEx.KizEntityValidate<ACT_RETURN_FROM_BUYER_ITEM>(Kz.UI, item, ref _message, ref _summaryMessage);
        }
    }
}
