/*
 * Per-line validation that delegates to GTINUtilsEx.KizEntityValidate with Kz.UI, which may fill
 * both messages through ref parameters. It is skipped entirely when
 * INTERFIRM_MOVING_BL.KizInterfirmMovingWithoutScanSysOption is true.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;
using ralraRex.Kiz.Presentations.BasePresentations;
using Kz = ralraRex.Kiz.Extensions.Bases.Kz;

namespace ralraRex.InterfirmMoving.Client.Validation
{
	internal class InvalidInterfirmMovingItemKizValidationError : BaseSummaryValidationError
	{
		public InvalidInterfirmMovingItemKizValidationError(INTERFIRM_MOVING obj, INTERFIRM_MOVING_ITEM item)
		{
			if (!INTERFIRM_MOVING_BL.KizInterfirmMovingWithoutScanSysOption)
			{
				GTINUtilsEx.KizEntityValidate<INTERFIRM_MOVING_ITEM>(Kz.UI, item, ref _message, ref _summaryMessage);
			}
		}
	}
}
