/*
 * Validation warning built from a whole production document rather than one item. It takes its
 * _message from the sum validator, which is null while the total fits SUMM.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Production.BusinessObjects;
using ralraRex.Production.CacheManager;
namespace ralraRex.Production.Client.Validation
{
	internal class InvalidGosContractProductionItemSumValidationWarning : BaseValidationWarning
	{
		public InvalidGosContractProductionItemSumValidationWarning(PRODUCTION production, GOS_CONTRACT gosContract)
		{
			InvalidGosContractProductionItemSumValidator.GetMessage(production, gosContract, out this._message);
		}
	}
}
