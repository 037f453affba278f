/*
 * Flags an import-remains line whose incoming bill number is empty or whose bill date falls
 * outside the SQL Server datetime range. The check runs only when the caller passes mandatory as
 * true.
 */
using System.Data.SqlTypes;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.ImportRemains.Server;

namespace ralraRex.ImportRemains.Client.Client.Validation {
	internal class InvalidIncomingBillValidationError : BaseSummaryValidationError {
		public InvalidIncomingBillValidationError(IMPORT_REMAINS_ITEM item, bool mandatory) {
			if (mandatory) {
				if (string.IsNullOrEmpty(item.INCOMING_BILL_NUMBER) ||
				(item.INCOMING_BILL_DATE <= SqlDateTime.MinValue.Value) ||
				(item.INCOMING_BILL_DATE >= SqlDateTime.MaxValue.Value)
				   ) {
					_message = "Не указаны реквизиты Счета-фактуры.";
					_summaryMessage = "Для некоторых строк документа не указаны реквизиты Счета-фактуры.";
				}
			}
		}
	}
}
