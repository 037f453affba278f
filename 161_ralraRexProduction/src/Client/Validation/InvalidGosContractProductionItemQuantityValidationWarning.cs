/*
 * Validation warning that fills the inherited _message from the quantity validator. The text stays
 * null when item or contract is null or the quantity fits the contract line.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Production.BusinessObjects;
using ralraRex.Production.CacheManager;
namespace ralraRex.Production.Client.Validation
{
	internal class InvalidGosContractProductionItemQuantityValidationWarning : BaseValidationWarning
	{
		public InvalidGosContractProductionItemQuantityValidationWarning(PRODUCTION_ITEM item, GOS_CONTRACT gosContract)
		{
			InvalidGosContractProductionItemQuantityValidator.GetMessage(item, gosContract, out this._message);
		}
	}
}
