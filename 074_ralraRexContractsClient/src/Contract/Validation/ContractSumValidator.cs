using System.Linq;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.Contract.Validation
{
	/// <summary>
	/// Класс, предоставляющий функции проверки суммы контракта.
	/// </summary>
	public class ContractSumValidator
	{
		/// <summary>
		/// Получить сообщение об ошибке проверки.
		/// </summary>
		/// <param name="doc">Документ</param>
		/// <param name="contract">Контракт для проверки</param>
		/// <param name="message">Сообщение об ошибке</param>
		public static void GetMessage(IContractsDoc doc, CONTRACTS_WITH_GOODS contract, out string message)
		{
			message = null;
			// Contracts without CHECK_SUM are never checked.
			if ((contract == null) || !contract.CHECK_SUM)
			{
				return;
			}

			decimal contractSum = 0;
			bool isRevert = false;

			switch (doc.DocumentType) 
			{
				// КОНТРАКТ - ПРИХОД
				case ContractsDocumentType.Invoice: // Счет фактура
					contractSum = contract.SUM_TOTAL;
					break;
				case ContractsDocumentType.ImportRemains: //Счет фактура импорт по остаткам
					contractSum = contract.SUM_SUP;
					break;
				case ContractsDocumentType.ReturnFromBuyerLot: // Партионный возврат от покупателя
					contractSum = contract.SUM_SUP;
					break;
				case ContractsDocumentType.PurshaseContractsRebind: // Привязка к контракту поступления
					contractSum = contract.SUM_SUP;
					break;
				// КОНТРАКТ - РАСХОД
				case ContractsDocumentType.Return2Contractor: // Возвраты поставщику
					contractSum = contract.SUM_SUP;
					isRevert = true;
					break;
				case ContractsDocumentType.InvoiceOut: // Реализация
					contractSum = contract.SUM_SAL;
					break;
				case ContractsDocumentType.Bill: // Счет
					contractSum = contract.SUM_SAL;
					break;
				case ContractsDocumentType.ReturnFromBuyer: // Возвраты от покупателя
					contractSum = contract.SUM_SAL;
					isRevert = true;
					break;
			}

			// Amounts the document rebinds to this contract are removed from the used sum, so they
			// are not counted twice.
			decimal rebinDocSum = doc.Items.OfType<IContractsGoodsRebindDocItem>().Sum(docItem => docItem.GetSubSum(contract.ID_CONTRACTS_GLOBAL));
			contractSum -= rebinDocSum;

			decimal sumByDoc = 0;

			// Суммируем по всем строкам.
			doc.Items.ForEach(i => sumByDoc += (i.QUANTITY * i.PRICE));

			// Доступная сумма.
			decimal availableSum = contract.REQ_AMOUNT - contractSum;

			if (isRevert)
			{
				// For returns the limit is the used sum itself, since more than has been received
				// or sold cannot be returned.
				availableSum = contractSum;
			}

			// Добавленная сумма.
			decimal reqSum = sumByDoc - availableSum;

			// A zero excess is allowed; only a positive excess produces a message.
			if (reqSum > 0)
			{
				message = isRevert
					? SysMessage.GetMessage("CONTRACT_SUM_IS_RETURN_VALIDATION", new object[] { contractSum, sumByDoc, reqSum })
					: SysMessage.GetMessage("CONTRACT_SUM_VALIDATION", new object[] { contract.REQ_AMOUNT, contractSum, sumByDoc, reqSum });

				return;
			}
		}
	}
}
