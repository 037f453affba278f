/*
 * Error wrapper for the contract sum check. Unlike the item-level wrappers, it passes the whole
 * production, and the validator writes straight into _message.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidGosContractProductionItemSumValidationError : BaseValidationError {
        public InvalidGosContractProductionItemSumValidationError(PRODUCTION production, GOS_CONTRACT gosContract) {
            InvalidGosContractProductionItemSumValidator.GetMessage(production, gosContract, out _message);
        }
    }
}
