/*
 * For incoming and outgoing invoices with document details, warns when goods flagged IsZnvls are
 * priced above the register price in force on the original document date. Register prices are
 * cached per goods and sorted newest first, so the first one not later than that date is the
 * current one.
 */
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
	class RetailPriceVatOverMax4ImportantGoodsLogic : ISupplierDataCheckLogic
	{
		public void InitParameters(ISupplierDataCheckParameter parameter)
		{
		}

		public void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
		{
			message = null;
			summaryMessage = null;
			if (environment.Source != SupplierDataCheckSource.Invoice && environment.Source != SupplierDataCheckSource.InvoiceOut)

			{
				return;
			}

			var documentDetails = environment as ISupplierDataCheckEnvironmentDocumentDetails;
			if (documentDetails == null)
			{
				return;
			}

			var goods = cache.GetEntity<GoodsProjection>(item.IdGoods);
			if (!goods.IsZnvls)
			{
				return;
			}

			var registerPrices = cache.GetEntity<List<GoodsRegisterPriceProjection>>(item.IdGoods).OrderByDescending(projection => projection.Date).ToList();
			if (registerPrices.Count == 0)
			{
				return;
			}

			// Only calendar days are compared. With one price registered ten days before the
			// document and another two days after it, the earlier price applies. If every price is
			// later than the document, nothing is reported.
			var registerPrice = registerPrices.FirstOrDefault(projection => documentDetails.OriginalDocumentDate.Date >= projection.Date.Date);
			if (registerPrice != null && item.RetailPriceVat > registerPrice.Price)
			{
				message = SysMessage.GetMessage("DATA_CONTROL_RETAIL_PRICE_VAT_OVER_MAX_4_IMPORTANT_GOODS", item.RetailPriceVat, goods.Name, registerPrice.Price);
				summaryMessage = SysMessage.GetMessage("DATA_CONTROL_RETAIL_PRICE_VAT_OVER_MAX_4_IMPORTANT_GOODS_S");
			}
		}
	}
}
