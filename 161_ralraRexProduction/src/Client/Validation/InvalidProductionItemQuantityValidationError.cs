/*
 * Summary error for a production item whose quantity is zero or negative. It sets both a row
 * message and a summary message covering all such rows.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidProductionItemQuantityValidationError : BaseSummaryValidationError {
        public InvalidProductionItemQuantityValidationError(PRODUCTION_ITEM item) {
            if (item.Quantity <= 0) {
                _message = "Неверное количество";
                _summaryMessage = "Для некоторых строк документа указано неверное количество";
            }
        }
    }
}
