/*
 * Validation warning that writes its text into the inherited _message field through
 * InvalidGosContractProductionItemPriceValidator.GetMessage for the given item and contract.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Production.BusinessObjects;
namespace ralraRex.Production.Client.Validation
{
	internal class InvalidGosContractProductionItemPriceValidationWarning : BaseValidationWarning
	{
		public InvalidGosContractProductionItemPriceValidationWarning(PRODUCTION_ITEM item, GOS_CONTRACT gosContract)
		{
			InvalidGosContractProductionItemPriceValidator.GetMessage(item, gosContract, out this._message);
		}
	}
}
