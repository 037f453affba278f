/*
 * Rejects an item whose retail price with VAT is zero or negative, setting the line message and
 * the summary message together.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.ImportRemains.Server;

namespace ralraRex.ImportRemains.Client.Client.Validation {
	internal class InvalidRetailPriceValidationError : BaseSummaryValidationError {
		public InvalidRetailPriceValidationError(IMPORT_REMAINS_ITEM item) {
			if(item.RETAIL_PRICE_VAT <= 0) {
				_message = "Указана неверная розничная цена";
				_summaryMessage = "Для некоторых строк документа указана неверная розничная цена";
			}
		}
	}
}
