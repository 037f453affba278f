/*
 * Validation error for a production that must be checked against government contracts but has an
 * empty contract id.
 */
using System;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidGosContractValidationError:BaseValidationError{
        public InvalidGosContractValidationError(PRODUCTION production) {
            // A production with GosContractCheckContracts off is never flagged, whatever its
            // IdGosContract holds.
            if (production.GosContractCheckContracts) {
                var idGc = production.IdGosContract;
                if (idGc.Equals(null)||production.IdGosContract.Equals(Guid.Empty)) {
                    _message = "Не указан гос контракт";
                }
            }
        }
    }
}
