/*
 * Warning form of the same goods-in-contract check, with the same message from the shared
 * validator. Choosing this class or the error class sets the severity; the test itself does not
 * change.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidGosContractProductionItemCheckExistsItemValidationWarning : BaseValidationWarning {
        public InvalidGosContractProductionItemCheckExistsItemValidationWarning(PRODUCTION_ITEM item, GOS_CONTRACT gosContract) {
            InvalidGosContractProductionItemCheckExistsItemValidator.GetMessage(item, gosContract, out _message);
        }
    }
}
