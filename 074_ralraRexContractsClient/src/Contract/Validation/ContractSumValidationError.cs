using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.Contract.Validation
{
	/// <summary>
	/// Ошибка проверки контракта: "сумма превышает сумму по контракту".
	/// </summary>
	public class ContractSumValidationError : BaseValidationError
	{
		/// <summary>
		/// Создание класса ContractSumValidationError по параметрам.
		/// </summary>
		/// <param name="doc">Документ</param>
		/// <param name="contract">Контракт для проверки</param>
		public ContractSumValidationError(IContractsDoc doc, CONTRACTS_WITH_GOODS contract)
		{
			// The message stays null when there is no contract, the contract has CHECK_SUM off, or
			// the document sum fits.
			ContractSumValidator.GetMessage(doc, contract, out this._message);
		}
	}
}
