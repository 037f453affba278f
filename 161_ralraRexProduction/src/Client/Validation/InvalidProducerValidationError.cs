/*
 * Validation error for a calculation card whose IdProducer is zero, meaning no producer is
 * selected.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidProducerValidationError : BaseValidationError {
        public InvalidProducerValidationError(CALCULATION_CARD cc) {
            if (cc.IdProducer == 0) {
                _message = "Не указан производитель";
            }
        }
    }
}
