using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.Contract
{
	/// <summary>
	/// Предоставляет набор методов для работы с товарами контракта.
	/// </summary>
	public static class ContractsGoodsUtils
	{
		/// <summary>
		/// Прочитать товар контракта.
		/// </summary>
		/// <param name="contract">Прочитанный контракт</param>
		/// <param name="item">Редактируемый товар</param>
		/// <param name="goods">Результирующий товар контракта</param>
		/// <returns>Результат операции</returns>
		public static ContractGoodsSearchResult GetContractsGoods(CONTRACTS_WITH_GOODS contract, IContractsGoodsDocItem item, out CONTRACTS_GOODS goods)
		{
			// goods stays null unless an entry is found in GoodsDict.
			goods = null;

			if (contract == null)
			{
				return ContractGoodsSearchResult.NoContract;
			}

			if ((contract.Goods == null) || (contract.Goods.Count == 0))
			{
				return ContractGoodsSearchResult.NoGoods;
			}

			// A row with no contract-goods id is treated as goods absent from the contract.
			if (item.ID_CONTRACTS_GOODS_GLOBAL == Guid.Empty)
			{
				return ContractGoodsSearchResult.AbsentGoods;
			}

			if (contract.GoodsDict.ContainsKey(item.ID_CONTRACTS_GOODS_GLOBAL))
			{
				goods = contract.GoodsDict[item.ID_CONTRACTS_GOODS_GLOBAL];
			}

			ContractGoodsSearchResult retVal = (goods != null)
				? ContractGoodsSearchResult.PresentGoods
				: ContractGoodsSearchResult.InvalidBind;

			// Если товара нет среди контрактных, проверим его наличие в списке контрактных товаров в принципе.
			List<CONTRACTS_GOODS> invalidBindGoods = contract.Goods
				.Where(cg => (!cg.IS_TRADE_NAME && (cg.ID_GOODS == item.ID_GOODS)) || 
					(cg.IS_TRADE_NAME && cg.GOODS_NAME == item.GOODS_NAME))
				.ToList();

			bool isContainsInvalidBindGoods = invalidBindGoods.Count > 0;

			// No match by goods or name results in AbsentGoods, even if the bound id exists in the
			// contract.
			if ((retVal == ContractGoodsSearchResult.InvalidBind) && !isContainsInvalidBindGoods)
			{
				retVal = ContractGoodsSearchResult.AbsentGoods;
			}
			else if ((retVal == ContractGoodsSearchResult.PresentGoods) && !isContainsInvalidBindGoods)
			{
				retVal = ContractGoodsSearchResult.AbsentGoods;
			}
			else if (retVal == ContractGoodsSearchResult.PresentGoods)
			{
				// The bound contract goods exist, but they are not among the entries for this
				// goods or name, so the binding is invalid.
				if (isContainsInvalidBindGoods && 
					!invalidBindGoods.Exists(cg => cg.ID_CONTRACTS_GOODS_GLOBAL == item.ID_CONTRACTS_GOODS_GLOBAL))
				{
					retVal = ContractGoodsSearchResult.InvalidBind;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Вычислить цену в базовой единице измерения.
		/// </summary>
		/// <param name="item">Строка с товаром</param>
		/// <returns>Результат округления цены в базовой единице измерения</returns>
		public static decimal PriceUnit(IContractsGoodsDocItem item)
		{
			// Converts the price to the base unit. Example: PRICE 120, NUMERATOR 12, DENOMINATOR 1
			// gives 10.00. A zero NUMERATOR throws.
			SqlDecimal price = SqlDecimal.Round(item.PRICE * item.DENOMINATOR / item.NUMERATOR, 2);
			return price.Value;
		}

		/// <summary>
		/// Вычислить количество в базовой единице измерения.
		/// </summary>
		/// <param name="item">Строка с товаром</param>
		/// <returns>Результат округления количества в базовой единице измерения</returns>
		public static decimal QuantityUnit(IContractsGoodsDocItem item)
		{
			// A whole-pack ratio (NUMERATOR > 1, DENOMINATOR 1) leaves the quantity as it is.
			// Otherwise it is multiplied by NUMERATOR/DENOMINATOR and rounded to two places.
			// Example: 3 × 1/2 gives 1.50.
			SqlDecimal quantity = SqlDecimal.Round(item.QUANTITY * (item.NUMERATOR > 1 && item.DENOMINATOR == 1 ? 1 : (decimal)item.NUMERATOR / item.DENOMINATOR), 2);
			return quantity.Value;
		}
	}
}
