using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.Contract.Validation
{
	/// <summary>
	/// Ошибка проверки контракта - "контракт на блокировке".
	/// </summary>
	public class ContractLockDateValidationError : BaseValidationError
	{
		/// <summary>
		/// Создание ошибки проверки контракта.
		/// </summary>
		/// <param name="contract">Контракт для првоерки</param>
		public ContractLockDateValidationError(CONTRACTS_WITH_GOODS contract)
		{
			// Uses the same text as ContractLockDateValidationWarning; the message stays null when
			// the contract is null or has no lock date set.
			ContractLockDateValidator.GetMessage(contract, out this._message);
		}
	}
}
