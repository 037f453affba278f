/*
 * Validation error for a production with an empty Items collection. Any production with at least
 * one line passes.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidProductionItemsCountValidationError : BaseValidationError {
        public InvalidProductionItemsCountValidationError(PRODUCTION production) {
            if (production.Items.Count == 0) {
                _message = "Не указаны строки документа";
            }
        }
    }
}
