/*
 * Validation warning that fills the inherited _message from the referent price validator. The text
 * stays null unless a referent-price contract line is priced below the item.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Production.BusinessObjects;
namespace ralraRex.Production.Client.Validation
{
	internal class InvalidGosContractProductionItemReferentPriceValidationWarning : BaseValidationWarning
	{
		public InvalidGosContractProductionItemReferentPriceValidationWarning(PRODUCTION_ITEM item, GOS_CONTRACT gosContract)
		{
			InvalidGosContractProductionItemReferentPriceValidator.GetMessage(item, gosContract, out this._message);
		}
	}
}
