/*
 * Error wrapper over the price validator, which writes its message directly into _message through
 * the out parameter. A null result means no price mismatch was found.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidGosContractProductionItemPriceValidationError : BaseValidationError {
        public InvalidGosContractProductionItemPriceValidationError(PRODUCTION_ITEM item, GOS_CONTRACT gosContract) {
            InvalidGosContractProductionItemPriceValidator.GetMessage(item, gosContract, out _message);
        }
    }
}
