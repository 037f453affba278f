/*
 * Validation error for a production whose IdContractor and IdContractorTo differ. Both stores must
 * belong to one contractor.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidStoreContractorValidationError : BaseValidationError {
        public InvalidStoreContractorValidationError(PRODUCTION production) {
            if (production.IdContractor != production.IdContractorTo)
                _message = "Склады должны принадлежать одной аптеке";
        }
    }
}
