/*
 * Per-item warning for acceptance act lines that runs the same sum-and-quantity KIZ check as the
 * matching error class.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidInterfirmMovingAcceptanceActItemKizValidationWarning : BaseSummaryValidationWarning
    {
        public InvalidInterfirmMovingAcceptanceActItemKizValidationWarning(INTERFIRM_MOVING_ACCEPTANCE_ACT obj, INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM item)
        {
            // The KIZ utility receives the message fields by ref and fills them in place.
            GTINUtilsEx.KizEntityValidateBySumQty<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM>(Kz.UI, item, ref _message, ref _summaryMessage);
        }
    }
}
