/*
 * Validation error for a production whose Date is DateTime.MinValue, meaning no date was given.
 * Any other date passes.
 */
using System;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidDateValidationError : BaseValidationError {
        public InvalidDateValidationError(PRODUCTION production) {
            if (production.Date == DateTime.MinValue) {
                _message = "Неверная дата документа";
            }
        }
    }
}
