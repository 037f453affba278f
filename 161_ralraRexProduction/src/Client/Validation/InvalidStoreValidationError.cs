/*
 * Validation error for a production whose IdStore is zero, meaning no raw-material store is
 * chosen.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidStoreValidationError : BaseValidationError {
        public InvalidStoreValidationError(PRODUCTION production) {
            if (production.IdStore == 0) {
                _message = "Не указан склад сырья";
            }
        }
    }
}
