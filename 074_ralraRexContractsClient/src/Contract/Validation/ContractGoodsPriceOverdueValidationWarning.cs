using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.Contract.Validation
{
	/// <summary>
	/// Предупреждение при проверки контракта - "выходит за пред. цен. допустимое отк.".
	/// </summary>
	public class ContractGoodsPriceOverdueValidationWarning : BaseValidationWarning
	{
		/// <summary>
		/// Создание класса ContractGoodsPriceOverdueValidationWarning.
		/// </summary>
		/// <param name="item">Проверяемый товар</param>
		/// <param name="goods">Контрактный товар</param>
		internal ContractGoodsPriceOverdueValidationWarning(IContractsGoodsDocItem item, CONTRACTS_GOODS goods)
		{
			this.FormatMessage(item, goods);
		}

		/// <summary>
		/// Создание класса ContractGoodsPriceOverdueValidationWarning.
		/// </summary>
		/// <param name="item">Проверяемый товар</param>
		/// <param name="contract">Прочитанный контракт</param>
		public ContractGoodsPriceOverdueValidationWarning(IContractsGoodsDocItem item, CONTRACTS_WITH_GOODS contract)
		{
			CONTRACTS_GOODS goods;
			// The search result is ignored; if the goods are not found, FormatMessage returns
			// without a message.
			ContractsGoodsUtils.GetContractsGoods(contract, item, out goods);
			this.FormatMessage(item, goods);
		}

		/// <summary>
		/// Создает сообщение о превышении допустимой цены.
		/// </summary>
		/// <param name="item">Проверяемый товар</param>
		/// <param name="goods">Контрактный товар</param>
		private void FormatMessage(IContractsGoodsDocItem item, CONTRACTS_GOODS goods)
		{
			if (goods == null)
			{
				return;
			}

			decimal goodsPrice = goods.PRICE;
			decimal unitPrice = ContractsGoodsUtils.PriceUnit(item);

			// A contract price of zero or less means the price is not checked. Any difference at
			// all, after rounding to two places, raises the warning.
			if (goodsPrice > 0 && unitPrice != goodsPrice)
			{
				this._message = SysMessage.GetMessage("CONTRACT_GOODS_PRICE_OVERDUE_VALIDATION", goodsPrice, unitPrice);
			}
		}
	}
}
