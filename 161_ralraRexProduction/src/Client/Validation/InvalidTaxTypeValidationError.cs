/*
 * Validation error for a calculation card whose IdTaxType is zero, meaning no VAT rate is
 * selected.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidTaxTypeValidationError : BaseValidationError {
        public InvalidTaxTypeValidationError(CALCULATION_CARD cc) {
            if (cc.IdTaxType == 0) {
                _message = "Не указана ставка НДС";
            }
        }
    }
}
