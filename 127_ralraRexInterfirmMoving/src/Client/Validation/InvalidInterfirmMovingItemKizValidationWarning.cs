/*
 * Per-item warning for interfirm movement lines whose KIZ data fails the plain KIZ check in Kz.UI
 * mode.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidInterfirmMovingItemKizValidationWarning : BaseSummaryValidationWarning
    {
		public InvalidInterfirmMovingItemKizValidationWarning(INTERFIRM_MOVING obj, INTERFIRM_MOVING_ITEM item)
		{
			// When the KizInterfirmMovingWithoutScanSysOption system option is on, the check is
			// skipped and both messages stay unset.
			if (!INTERFIRM_MOVING_BL.KizInterfirmMovingWithoutScanSysOption)
			{
				GTINUtilsEx.KizEntityValidate<INTERFIRM_MOVING_ITEM>(Kz.UI, item, ref _message, ref _summaryMessage);
			}
		}
    }
}
