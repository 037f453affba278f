/*
 * Validation error for a calculation card whose BestBeforeDays is zero or negative. A positive
 * value leaves the message unset.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidBestBeforeDaysValidationError : BaseValidationError {
        public InvalidBestBeforeDaysValidationError(CALCULATION_CARD cc) {
            if (cc.BestBeforeDays <= 0) {
                _message = "Неверный срок годности";
            }
        }
    }
}
