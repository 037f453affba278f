/*
 * Validation error for a calculation card whose ExitQty is below one. A value of one or more
 * leaves the message unset.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidExitQtyValidationError : BaseValidationError {
        public InvalidExitQtyValidationError(CALCULATION_CARD cc) {
            if (cc.ExitQty < 1) {
                _message = "Неверный выход ед";
            }
        }
    }
}
