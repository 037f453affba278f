/*
 * Per-item warning for refusal act lines. It uses the plain KIZ check, not the sum-and-quantity
 * check that the refusal error uses.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidInterfirmMovingRefusalActItemKizValidationWarning : BaseSummaryValidationWarning
    {
        public InvalidInterfirmMovingRefusalActItemKizValidationWarning(INTERFIRM_MOVING_REFUSAL_ACT obj, INTERFIRM_MOVING_REFUSAL_ACT_ITEM item)
        {
            // Both message fields go by ref to the KIZ utility.
            GTINUtilsEx.KizEntityValidate<INTERFIRM_MOVING_REFUSAL_ACT_ITEM>(Kz.UI, item, ref _message, ref _summaryMessage);
        }
    }
}
