using System;
using ralraRex.CommonEx;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.Contract.Validation
{
	/// <summary>
	/// Класс, предоставляющий функции проверки даты блокировки контракта.
	/// </summary>
	public static class ContractLockDateValidator
	{
		/// <summary>
		/// Получить сообщение об ошибке проверки.
		/// </summary>
		/// <param name="contract">Контракт для проверки</param>
		/// <param name="message">Сообщение об ошибке</param>
		public static void GetMessage(CONTRACTS_WITH_GOODS contract, out string message)
		{
			message = null;

			if (contract != null)
			{
				// DateTime.MinValue stands for no lock date; any other value marks the contract as
				// locked.
				if (contract.LOCK_DATE != DateTime.MinValue)
				{
					message = SysMessage.GetMessage("CONTRACT_LOCK_DATE_VALIDATION", contract.NAME);
				}
			}
		}
	}
}
