/*
 * Reports a missing unit of measure only when ID_SCALING_RATIO equals zero. Any other value,
 * negative included, leaves both messages unset.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.ImportRemains.Server;

namespace ralraRex.ImportRemains.Client.Client.Validation {
	internal class InvalidScalingRatioValidationError : BaseSummaryValidationError {
		public InvalidScalingRatioValidationError(IMPORT_REMAINS_ITEM item) {
			if (item.ID_SCALING_RATIO == 0) {
				_message = "Не указана единица измерения";
				_summaryMessage = "Для строк документа не указана единица измерения";
			}
		}
	}
}
