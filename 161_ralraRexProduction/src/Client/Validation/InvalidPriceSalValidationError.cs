/*
 * Summary error for a production item whose sale price is zero or negative. It supplies a per-row
 * message and a summary line for when many rows fail.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidPriceSalValidationError : BaseSummaryValidationError {
        public InvalidPriceSalValidationError(PRODUCTION_ITEM item) {
            if (item.PriceSal <= 0) {
                _message = "Неверная цена";
                _summaryMessage = "Для некоторых строк документа указана неверная цена";
            }
        }
    }
}
