/*
 * Summary error for a calculation card item whose quantity is zero or negative. It supplies row
 * and summary messages for the card's item list.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidQuantityValidationError : BaseSummaryValidationError {
        public InvalidQuantityValidationError(CALCULATION_CARD_ITEM item) {
            if (item.Quantity <= 0) {
                _message = "Неверное количество";
                _summaryMessage = "Для некоторых товаров указано неверное количество";
            }
        }
    }
}
