/*
 * Summary error for a calculation card component whose QuantityLot differs from its QuantityProd.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidProductionItemLotsValidationError : BaseSummaryValidationError {
        public InvalidProductionItemLotsValidationError(PRODUCTION_CALCULATION_CARD_ITEM item, bool addItemText) {
            string t = string.Empty;
            if (addItemText)
                t = ((IValidatableItem)item).ItemText + ": ";

            // The two must be exactly equal. For example, 10 needed with 9.5 gathered from lots
            // fails, and so does 11.
            if (item.QuantityLot != item.QuantityProd) {
                _message = t + "Подобрано неверное количество товара";
                _summaryMessage = "Для некоторых строк документа Производство подобрано неверное количество товара";
            }
        }
    }
}
