/*
 * Sets an error message when the document has no item lines. Items must be a List at runtime, or
 * the cast throws.
 */
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.ImportRemains.Server;

namespace ralraRex.ImportRemains.Client.Client.Validation {
	internal class InvalidItemsValidationError : BaseValidationError {
		public InvalidItemsValidationError(IMPORT_REMAINS obj) {
			if (((List<IMPORT_REMAINS_ITEM>)obj.Items).Count < 1) {
				_message = "Не заполены строки документа";
			}
		}
	}
}
