/*
 * Validation error for a calculation card whose Tariff, the charge for making one unit, is zero or
 * negative.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidTariffValidationError : BaseValidationError {
        public InvalidTariffValidationError(CALCULATION_CARD cc) {
            if (cc.Tariff <= 0) {
                _message = "Неверный тариф на изготовление 1 ед.";
            }
        }
    }
}
