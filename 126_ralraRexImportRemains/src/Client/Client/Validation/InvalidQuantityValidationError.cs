/*
 * Rejects an item whose quantity is zero or negative. For example, 0 or -1 sets both the line
 * message and the summary message.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.ImportRemains.Server;

namespace ralraRex.ImportRemains.Client.Client.Validation {
	internal class InvalidQuantityValidationError : BaseSummaryValidationError {
		public InvalidQuantityValidationError(IMPORT_REMAINS_ITEM item) {
			if (item.QUANTITY <= 0) {
				_message = "Указано неверное количество товара";
				_summaryMessage = "Для некоторых строк документа указано неверное количество";
			}
		}
	}
}
