/*
 * Adapts the goods weight-quantity check to production lots. It runs
 * InvalidWeightQuantityValidationError and reuses that error's message with the item's text added
 * as a prefix.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Client.Goods.Validation;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidProductionItemLotWeightQuantityValidationError : BaseValidationError {
        public InvalidProductionItemLotWeightQuantityValidationError(decimal quantity, bool isWeight, IValidatableItem item, bool addItemText) {
            InvalidWeightQuantityValidationError err = new InvalidWeightQuantityValidationError(quantity, isWeight);
            string m = err.Message;
            string t = string.Empty;
            if (addItemText)
                t = item.ItemText + ": ";

            // A null or empty message from the inner check means the quantity is acceptable, so
            // _message is left unset.
            if (!string.IsNullOrEmpty(m)) {
                _message = t + m;
            }
        }
    }
}
