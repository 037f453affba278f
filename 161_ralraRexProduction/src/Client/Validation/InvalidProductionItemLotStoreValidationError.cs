/*
 * Summary error for a lot taken from a store other than the production's IdStore. ItemText is
 * added as a prefix to the per-lot message when addItemText is true.
 */
using ralraRex.Production.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidProductionItemLotStoreValidationError : BaseSummaryValidationError {
        public InvalidProductionItemLotStoreValidationError(PRODUCTION_ITEM_LOT lot, PRODUCTION p, bool addItemText) {
            string t = string.Empty;
            if (addItemText)
                t = ((IValidatableItem)lot).ItemText + ": ";

            // Only the per-lot message carries the prefix; the summary message stays the same for
            // every failing lot.
            if (lot.IdStore != p.IdStore) {
                _message = t + "Партия не принадлежит к выбранному складу";
                _summaryMessage = "Некоторые партии не принадлежат выбранному складу";
            }
        }
    }
}
