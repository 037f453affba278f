/*
 * Summary error for a lot whose quantity is not positive or is larger than the QuantityRem left
 * for it.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidProductionItemLotQuantityValidationError : BaseSummaryValidationError {
        public InvalidProductionItemLotQuantityValidationError(PRODUCTION_ITEM_LOT lot, bool addItemText) {
            string t = string.Empty;
            if (addItemText)
                t = ((IValidatableItem)lot).ItemText + ": ";
            if (lot.Quantity <= 0) {
                _message = t + "Неверное количество";
                _summaryMessage = "Для некоторых партий указано количество товара";
            }

            // This check runs second, so when both conditions hold, the stock-shortage texts
            // replace the quantity texts. For example, 5 requested with 3 remaining gives the
            // shortage message.
            if (lot.Quantity > lot.QuantityRem) {
                _message = t + "Недостаточно товара на складе";
                _summaryMessage = "Недостаточно товара на складе";
            }
        }
    }
}
