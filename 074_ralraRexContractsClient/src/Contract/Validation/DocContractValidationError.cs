using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Base;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Server;

namespace ralraRex.Contracts.Client.Contract.Validation
{
	/// <summary>
	/// Ошибка при проверке контракта документа.
	/// </summary>
	public class DocContractValidationError : BaseValidationError
	{
		/// <summary>
		/// Создает класс DocContractValidationError.
		/// </summary>
		/// <param name="doc">Документ для проверки</param>
		/// <param name="contract">Прочитанный контракт</param>
		/// <param name="idGoods">ИД товара для проверки</param>
		public DocContractValidationError(IContractsDoc doc, CONTRACTS_WITH_GOODS contract, long idGoods)
		{
			CONTRACTS_BL contractBL = new CONTRACTS_BL();
			// The check and its message are delegated to CONTRACTS_BL; a missing contract is
			// passed as Guid.Empty.
			string message = contractBL.CheckDocContract(new ContractsBeforePluginShowCancelEventArgs(doc), 
				contract == null ? Guid.Empty : contract.ID_CONTRACTS_GLOBAL, idGoods);
			this._message = message;
		}
	}
}
