using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.Contract.Validation
{
	/// <summary>
	/// Предупреждение при проверки контракта - "контракт находится на блокировке".
	/// </summary>
	public class ContractLockDateValidationWarning : BaseValidationWarning
	{
		/// <summary>
		/// Создание предупреждения при проверки контракта.
		/// </summary>
		/// <param name="contract">Контракт для проверки</param>
		public ContractLockDateValidationWarning(CONTRACTS_WITH_GOODS contract)
		{
			// Shares its text with ContractLockDateValidationError, so the error and the warning
			// always read alike; the message stays null when no lock date is set.
			ContractLockDateValidator.GetMessage(contract, out this._message);
		}
	}
}
