/*
 * For incoming and outgoing invoices, warns when goods flagged IsZnvls carry a retail markup above
 * the MAX_PERCENT of the scale returned by the inherited GetScale.
 */
using ralraRex.CommonEx;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Client;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
	class RetailAdpriceOverMax4ImportantGoodsLogic : AdpriceScaleBaseLogic
	{
		public override void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
		{
			message = null;
			summaryMessage = null;

			// A Parameter Id of zero or below turns the check off.
			if ((environment.Source != SupplierDataCheckSource.Invoice && environment.Source != SupplierDataCheckSource.InvoiceOut) || Parameter.Id <= 0)
			{
				return;
			}

			var goods = cache.GetEntity<GoodsProjection>(item.IdGoods);
			if (!goods.IsZnvls)
			{
				return;
			}

			var scale = GetScale(environment, item);
			// No scale means no message. A markup of 25 against a MAX_PERCENT of 20 warns, while
			// 20 itself passes.
			if (scale != null && item.RetailAdprice > scale.MAX_PERCENT)
			{
				message = SysMessage.GetMessage("DATA_CONTROL_RETAIL_ADPRICE_OVER_MAX_4_IMPORTANT_GOODS", item.RetailAdprice, goods.Name, scale.MAX_PERCENT);
				summaryMessage = SysMessage.GetMessage("DATA_CONTROL_RETAIL_ADPRICE_OVER_MAX_4_IMPORTANT_GOODS_S");
			}
		}
	}
}
