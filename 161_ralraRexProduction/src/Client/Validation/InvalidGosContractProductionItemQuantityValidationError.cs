/*
 * Error wrapper for the contract quantity check.
 * InvalidGosContractProductionItemQuantityValidator.GetMessage decides for this item and contract
 * and writes straight into _message through the out parameter.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidGosContractProductionItemQuantityValidationError : BaseValidationError {
        public InvalidGosContractProductionItemQuantityValidationError(PRODUCTION_ITEM item, GOS_CONTRACT gosContract) {
            InvalidGosContractProductionItemQuantityValidator.GetMessage(item, gosContract, out _message);
        }
    }
}
