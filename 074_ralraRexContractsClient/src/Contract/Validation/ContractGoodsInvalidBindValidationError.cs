using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.Contract.Validation
{
	/// <summary>
	/// Ошибка при проверки контракта - "товар с некорректной привязкой к контракту".
	/// </summary>
	public class ContractGoodsInvalidBindValidationError : BaseSummaryValidationError
	{
		/// <summary>
		/// Создание класса ContractGoodsInvalidBindValidationError.
		/// </summary>
		/// <param name="searchResult">Результат поиска товара в контракте</param>
		internal ContractGoodsInvalidBindValidationError(ContractGoodsSearchResult searchResult)
		{
			// This path takes a result that was already computed and does not search the contract
			// again.
			this.FormatMessage(searchResult);
		}

		/// <summary>
		/// Создание класса ContractGoodsInvalidBindValidationError.
		/// </summary>
		/// <param name="checkingItem">Проверяемый товар</param>
		/// <param name="contract">Контракт для проверки</param>
		public ContractGoodsInvalidBindValidationError(IContractsGoodsDocItem checkingItem, CONTRACTS_WITH_GOODS contract)
		{
			CONTRACTS_GOODS goods;
			// Only the search result matters here; the found contract goods are discarded.
			ContractGoodsSearchResult searchResult = ContractsGoodsUtils.GetContractsGoods(contract, checkingItem, out goods);
			this.FormatMessage(searchResult);
		}

		/// <summary>
		/// Получает причину ошибки.
		/// </summary>
		public ContractGoodsSearchResult SearchResult { get; set; }

		/// <summary>
		/// Создает сообщение об ошибке.
		/// </summary>
		/// <param name="result">Результат поиска товара по контракту</param>
		private void FormatMessage(ContractGoodsSearchResult result)
		{
			// SearchResult is stored for every result, but a message is produced only for
			// InvalidBind and AbsentGoods; other results leave both messages unset.
			SearchResult = result;
			switch (result)
			{
				case ContractGoodsSearchResult.InvalidBind:
					this._message		= SysMessage.GetMessage("CONTRACT_GOODS_INVALID_BIND_VALIDATION");
					this._summaryMessage = SysMessage.GetMessage("CONTRACT_GOODS_INVALID_BIND_VALIDATION_S");
					break;
                case ContractGoodsSearchResult.AbsentGoods:
					this._message		= SysMessage.GetMessage("CONTRACT_GOODS_ABSENT_GOODS_VALIDATION");
					this._summaryMessage = SysMessage.GetMessage("CONTRACT_GOODS_ABSENT_GOODS_VALIDATION_S");
					break;
			}
		}

	}
}
