/*
 * Per-item error for refusal act lines whose KIZ data fails the sum-and-quantity check in Kz.UI
 * mode.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidInterfirmMovingRefusalActItemKizValidationError : BaseSummaryValidationError
    {
        public InvalidInterfirmMovingRefusalActItemKizValidationError(INTERFIRM_MOVING_REFUSAL_ACT obj, INTERFIRM_MOVING_REFUSAL_ACT_ITEM item)
        {
            // Both message fields go by ref, so the KIZ utility sets them directly.
            GTINUtilsEx.KizEntityValidateBySumQty<INTERFIRM_MOVING_REFUSAL_ACT_ITEM>(Kz.UI, item, ref _message, ref _summaryMessage);
        }
    }
}
