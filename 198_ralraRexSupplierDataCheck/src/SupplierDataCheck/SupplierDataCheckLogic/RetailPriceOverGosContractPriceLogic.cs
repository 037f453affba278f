/*
 * Warns when a line's retail price with VAT is above a state contract price, but only for
 * contracts that have ReferentPrice set and are not IsEmpty. The candidate prices come from the
 * contract goods row the item points to. When the item has no such row, every price for the goods
 * under the contract is used.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CommonEx;
	using Parameters;
	using Interfaces;
	using Models;

	internal class RetailPriceOverGosContractPriceLogic : ISupplierDataCheckLogic
	{
		public void InitParameters(ISupplierDataCheckParameter parameter)
		{
		}

		public void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
		{
			message = null;
			summaryMessage = null;
			var documentDetails = environment as ISupplierDataCheckEnvironmentDocumentDetails;
			if (documentDetails == null || documentDetails.IdGosContract == Guid.Empty)
			{
				return;
			}
			var gosContract = cache.GetEntity<GosContractProjection>(documentDetails.IdGosContract);
			if (!gosContract.ReferentPrice || gosContract.IsEmpty)
			{
				return;
			}

			var prices = new List<PriceGosContractProjection>();
			if (item.IdGosContractGoods != Guid.Empty)
			{
				prices.Add(cache.GetEntity<PriceGosContractProjection>(item.IdGosContractGoods));
			}
			else
			{
				prices.AddRange(
					cache.GetEntity<List<PriceGosContractProjection>>(Tuple.Create(documentDetails.IdGosContract, item.IdGoods)));
			}
			var itemRetailPriceVat = item.RetailPriceVat;
			// The first price in list order that is below the retail price is reported, which is
			// not necessarily the lowest. With prices 110, 95 and 90 and a retail price of 100,
			// the message shows 95.
			var priceMinValue = prices.FirstOrDefault(itemContract => itemContract.Price < itemRetailPriceVat);
			if (priceMinValue != null)
			{
				message = SysMessage.GetMessage("DATA_CONTROL_RETAIL_PRICE_OVER_GOS_CONTRACT_PRICE", priceMinValue.Price, itemRetailPriceVat);
				summaryMessage = SysMessage.GetMessage("DATA_CONTROL_RETAIL_PRICE_OVER_GOS_CONTRACT_PRICE_S");
			}
		}
	}
}
