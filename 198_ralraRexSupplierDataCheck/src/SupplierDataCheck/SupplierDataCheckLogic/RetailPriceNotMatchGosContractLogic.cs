/*
 * Warns when a line's retail price with VAT equals none of the prices listed for its goods under
 * the document's state contract. Documents without details or without a state contract are
 * skipped.
 */
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
	class RetailPriceNotMatchGosContractLogic : ISupplierDataCheckLogic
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

			var list = cache.GetEntity<List<PriceGosContractProjection>>(Tuple.Create(documentDetails.IdGosContract, item.IdGoods));
			// Prices are compared as exact decimals: with contract prices of 100 and 110, a retail
			// price of 105 warns and 110 passes. A null or empty list leaves nothing to match, so
			// no message is set.
			if (list != null && list.Any() && list.All(projection => projection.Price != item.RetailPriceVat))
			{
				var goods = cache.GetEntity<GoodsProjection>(item.IdGoods);
				message = SysMessage.GetMessage("DATA_CONTROL_RETAIL_PRICE_NOT_MATCH_GOSCONTRACT", item.RetailPriceVat, goods.Name, string.Join(", ", list.Select(projection => projection.Price.ToString("n2"))));
				summaryMessage = SysMessage.GetMessage("DATA_CONTROL_RETAIL_PRICE_NOT_MATCH_GOSCONTRACT_S");
			}
		}
	}
}
