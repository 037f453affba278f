/*
 * Validation error for a calculation card with no composition items. A card marked as an
 * individual recipe may be empty and is not flagged.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidItemsCountValidationError : BaseValidationError {
        public InvalidItemsCountValidationError(CALCULATION_CARD cc) {
            if (cc.Items.Count == 0 && !cc.IsIndividualRecipe) {
                _message = "Не задан состав";
            }
        }
    }
}
