/*
 * Error form of the check that the item's goods appear in the government contract. The shared
 * validator writes its result straight into _message, and a null result means no error.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidGosContractProductionItemCheckExistsItemValidationError : BaseValidationError {
        public InvalidGosContractProductionItemCheckExistsItemValidationError(PRODUCTION_ITEM item, GOS_CONTRACT gosContract) {
            InvalidGosContractProductionItemCheckExistsItemValidator.GetMessage(item, gosContract, out _message);
        }
    }
}
