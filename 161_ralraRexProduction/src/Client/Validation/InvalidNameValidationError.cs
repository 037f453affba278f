/*
 * Validation error for a calculation card whose Name is null or empty. A name made only of spaces
 * still passes.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidNameValidationError : BaseValidationError {
        public InvalidNameValidationError(CALCULATION_CARD cc) {
            if (string.IsNullOrEmpty(cc.Name)) {
                _message = "Не указано наименование";
            }
        }
    }
}
