/*
 * Hands marking-code validation of one return-to-circulation item to
 * GTINUtilsEx.KizEntityValidate. The inherited _message and _summaryMessage are passed to it by
 * reference.
 */
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActReturnToCirculation.Validation
{
    internal class InvalidActReturnToCirculationItemKizValidationError : BaseSummaryValidationError
    {
        public InvalidActReturnToCirculationItemKizValidationError(ACT_RETURN_TO_CIRCULATION obj, ACT_RETURN_TO_CIRCULATION_ITEM item)
        {
            // Because both fields go by ref, whatever the helper leaves in them becomes this
            // error's row and summary text.
            GTINUtilsEx.KizEntityValidate<ACT_RETURN_TO_CIRCULATION_ITEM>(Kz.UI, item, ref _message, ref _summaryMessage);
        }
    }
}
