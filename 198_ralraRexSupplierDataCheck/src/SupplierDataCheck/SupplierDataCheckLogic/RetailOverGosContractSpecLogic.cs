/*
 * Checks outgoing-invoice lines against the specification prices for the same goods under the
 * document's contract. The environment must expose document details, and lines are skipped when
 * both contract identifiers are empty. A state contract, when present, takes the place of an
 * ordinary contract. Its price list comes from the cache keyed by contract and goods, and is then
 * narrowed to the shared specification projection so that one comparison serves both kinds.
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
	class RetailOverGosContractSpecLogic : ISupplierDataCheckLogic
	{
		public void InitParameters(ISupplierDataCheckParameter parameter)
		{
		}

		public void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
		{
			message = null;
			summaryMessage = null;
			if (environment.Source != SupplierDataCheckSource.InvoiceOut)
			{
				return;
			}
			var documentDetails = environment as ISupplierDataCheckEnvironmentDocumentDetails;
			if (documentDetails == null || (documentDetails.IdGosContract == Guid.Empty && documentDetails.IdContract == Guid.Empty))
			{
				return;
			}

			var goods = cache.GetEntity<GoodsProjection>(item.IdGoods);
			var contractPrices = new List<PriceSpecificationProjection>();
			// When both identifiers are set, only the state contract prices are used.
			if (documentDetails.IdGosContract != Guid.Empty)
			{
				// OfType keeps only elements of the shared type and drops nulls, so an empty
				// result gives no message.
				contractPrices = cache.GetEntity<List<PriceGosContractProjection>>(Tuple.Create(documentDetails.IdGosContract, item.IdGoods)).OfType<PriceSpecificationProjection>().ToList();
			}
			else
			{
				contractPrices = cache.GetEntity<List<PriceContractProjection>>(Tuple.Create(documentDetails.IdContract, item.IdGoods)).OfType<PriceSpecificationProjection>().ToList();
			}

            // Reports when the retail price is above any specification price. All prices are
            // listed, in "n2" format, so the user can see each candidate.
            if (contractPrices.Any(specPrice => item.RetailPriceVat > specPrice.Price))
			{
				// With a retail price of 105 and specification prices of 100 and 110, the line is
				// flagged and both prices appear in the text with two decimals.
				message = SysMessage.GetMessage("DATA_CONTROL_RETAIL_OVER_GOS_CONTRACT_SPEC",
					item.RetailPriceVat,
					goods.Name,
					string.Join(", ", contractPrices.Select(specPrice => specPrice.Price.ToString("n2"))));
				summaryMessage = SysMessage.GetMessage("DATA_CONTROL_RETAIL_OVER_GOS_CONTRACT_SPEC_S");
			}
		}
	}
}
