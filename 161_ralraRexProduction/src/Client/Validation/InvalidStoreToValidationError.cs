/*
 * Validation error for a production whose IdStoreTo is zero, meaning no store is chosen for the
 * finished goods.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidStoreToValidationError : BaseValidationError {
        public InvalidStoreToValidationError(PRODUCTION production) {
            if (production.IdStoreTo == 0) {
                _message = "Не указан склад готовой продукции";
            }
        }
    }
}
