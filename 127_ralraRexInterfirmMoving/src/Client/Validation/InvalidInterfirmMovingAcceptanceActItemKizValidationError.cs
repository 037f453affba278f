/*
 * Per-item error for acceptance act lines whose KIZ data fails the sum-and-quantity check run in
 * Kz.UI mode.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidInterfirmMovingAcceptanceActItemKizValidationError : BaseSummaryValidationError
    {
        public InvalidInterfirmMovingAcceptanceActItemKizValidationError(INTERFIRM_MOVING_ACCEPTANCE_ACT obj, INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM item)
        {
            // _message and _summaryMessage go by ref, so the KIZ utility can set the item text and
            // the summary text.
            GTINUtilsEx.KizEntityValidateBySumQty<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM>(Kz.UI, item, ref _message, ref _summaryMessage);
        }
    }
}
