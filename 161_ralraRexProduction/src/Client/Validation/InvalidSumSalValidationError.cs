/*
 * Validation error for a production whose SumSal is zero or negative. Only a positive total
 * passes.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidSumSalValidationError : BaseValidationError {
        public InvalidSumSalValidationError(PRODUCTION production) {
            if (production.SumSal <= 0) {
                _message = "Неверная сумма документа";
            }
        }
    }
}
