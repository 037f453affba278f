/*
 * Summary error for a production item with an empty Items collection. It supplies the row message
 * and the summary text used when several rows fail.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidProductionItemCalculationCardItemsValidationError : BaseSummaryValidationError {
        public InvalidProductionItemCalculationCardItemsValidationError(PRODUCTION_ITEM item) {
            if (item.Items.Count == 0) {
                _message = "Не указан состав";
                _summaryMessage = "Для некоторых строк документа не указан состав";
            }
        }
    }
}
