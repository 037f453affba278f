using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.Contract.Validation
{
	/// <summary>
	/// Предупреждение при проверки контракта: "сумма превышает сумму по контракту".
	/// </summary>
	public class ContractSumValidationWarning : BaseValidationWarning
	{
		/// <summary>
		/// Создание класса ContractSumValidationWarning по параметрам.
		/// </summary>
		/// <param name="doc">Документ</param>
		/// <param name="contract">Контракт для проверки</param>
		public ContractSumValidationWarning(IContractsDoc doc, CONTRACTS_WITH_GOODS contract)
		{
			// Uses the same text as ContractSumValidationError, so both report the identical
			// condition.
			ContractSumValidator.GetMessage(doc, contract, out this._message);
		}
	}
}
