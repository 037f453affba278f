/*
 * Sets warning text when a contract flagged REFERENT_PRICE has a line for the item's goods priced
 * below the item's PriceSal. Otherwise message stays null.
 */
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Production.BusinessObjects;
namespace ralraRex.Production.Client.Validation
{
	internal class InvalidGosContractProductionItemReferentPriceValidator
	{
		public static void GetMessage(PRODUCTION_ITEM item, GOS_CONTRACT gosContract, out string message)
		{
			message = null;
			if (item != null && gosContract != null && gosContract.REFERENT_PRICE)
			{
				// The comparison is strict: line price 100 with PriceSal 105 warns, but PriceSal
				// 100 does not.
				GOS_CONTRACT_GOODS contractGoods = gosContract.Goods.Find((GOS_CONTRACT_GOODS x) => x.ID_GOODS == item.IdGoods && x.PRICE < item.PriceSal);
				if (contractGoods != null)
				{
					message = "Цена больше цены указанной в спецификации гос. контракта (контракт с референтными ценами)";
				}
			}
		}
	}
}
