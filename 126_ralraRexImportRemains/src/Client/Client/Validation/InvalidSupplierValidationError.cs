/*
 * Rejects an item with no supplier, meaning an ID_SUPPLIER of zero or less. It sets both the line
 * message and the summary message.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.ImportRemains.Server;

namespace ralraRex.ImportRemains.Client.Client.Validation {
	internal class InvalidSupplierValidationError : BaseSummaryValidationError {
		public InvalidSupplierValidationError(IMPORT_REMAINS_ITEM item) {
			if (item.ID_SUPPLIER <= 0) {
				_message = "Не указан поставщик товара";
				_summaryMessage = "Для некоторых строк документа не указан поставщик";
			}
		}
	}
}
