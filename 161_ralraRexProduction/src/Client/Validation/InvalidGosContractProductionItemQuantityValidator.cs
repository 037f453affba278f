/*
 * Checks one production item against its goods line in a state contract, adding quantity already
 * recorded in a processed-production cache, and sets warning text when the limit is exceeded.
 */
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Production.BusinessObjects;
using ralraRex.Production.CacheManager;
using System;
using System.Runtime.CompilerServices;
namespace ralraRex.Production.Client.Validation
{
	internal class InvalidGosContractProductionItemQuantityValidator
	{
		public static void GetMessage(PRODUCTION_ITEM item, GOS_CONTRACT gosContract, out string message)
		{
			message = null;
			if (item == null || gosContract == null)
			{
				return;
			}
			GOS_CONTRACT_GOODS contractGoods = gosContract.Goods.Find((GOS_CONTRACT_GOODS x) => x.ID_GOODS == item.IdGoods);
			if (contractGoods == null)
			{
				return;
			}
			ProductionItemProcQuantityOfGosContractCacheManager cacher = ProductionItemProcQuantityOfGosContractCacheManager.Cacher;
			// The predicate matches only cached records whose quantity plus this item's quantity
			// exceeds the contract line, so any match means the limit is broken.
			Predicate<ProductionItemProcQuantityOfGosContract> finder = (ProductionItemProcQuantityOfGosContract x) => x.IdGoods == contractGoods.ID_GOODS && x.Qty + item.Quantity > contractGoods.QTY;
			ProductionItemProcQuantityOfGosContract value = cacher.GetValue(finder);
			// Example: contract 10, cached 8 and item 4 give 12 and a message. With no match, an
			// item of 12 alone still warns.
			if (value != null || item.Quantity > contractGoods.QTY)
			{
				decimal totalQuantity = (value != null) ? (value.Qty + item.Quantity) : item.Quantity;
				// The cast drops fractions, so 12.7 prints as 12.
				int totalQuantityInt = (int)totalQuantity;
				message = string.Format("Количество по позиции \"{0}\" с предыдущими документами производства {1}, больше чем указано в спецификации гос. контракта {2}", item.GOODS_NAME, totalQuantityInt, (int)contractGoods.QTY);
			}
		}
	}
}
