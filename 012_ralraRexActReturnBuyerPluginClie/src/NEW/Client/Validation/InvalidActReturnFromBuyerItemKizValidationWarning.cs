/*
 * Runs the same GTINUtilsEx.KizEntityValidate call as the matching error class with Kz.UI. The
 * outcome differs only in being raised through BaseSummaryValidationWarning, so the same findings
 * surface at warning level.
 */
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation
{
    internal class InvalidActReturnFromBuyerItemKizValidationWarning : BaseSummaryValidationWarning
    {
        public InvalidActReturnFromBuyerItemKizValidationWarning(ACT_RETURN_FROM_BUYER obj,
                                                                 ACT_RETURN_FROM_BUYER_ITEM item)
        {
            GTINUtilsEx.KizEntityValidate<ACT_RETURN_FROM_BUYER_ITEM>(Kz.UI, item, ref _message, ref _summaryMessage);
        }
    }
}
