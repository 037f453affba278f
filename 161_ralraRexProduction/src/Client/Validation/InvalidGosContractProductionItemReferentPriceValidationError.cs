/*
 * Error wrapper for the referent price check.
 * InvalidGosContractProductionItemReferentPriceValidator.GetMessage decides and writes its message
 * straight into _message through the out parameter.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidGosContractProductionItemReferentPriceValidationError : BaseValidationError {
        public InvalidGosContractProductionItemReferentPriceValidationError(PRODUCTION_ITEM item, GOS_CONTRACT gosContract) {
            InvalidGosContractProductionItemReferentPriceValidator.GetMessage(item, gosContract, out _message);
        }
    }
}
