/*
 * Warns when a line priced with its own retail VAT uses a rate that differs from the goods card's
 * VAT.
 */
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
	class RetailVatDiffersGoodsVatLogic : BaseSupplierDataCheckLogic
	{
		public override void InnerCheck(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, SupplierDataCheckMessages checkMessages, IEntityCache cache)
		{
			var goods = cache.GetEntity<SupplierDataCheckGoods>(item.IdGoods);
			// Lines with PricingUseRetailVat false are never compared. The message shows the goods
			// rate first, then the line rate.
			if (item.PricingUseRetailVat && item.RetailVat != goods.GoodsVat)
			{
				checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_RETAIL_GOODS_VAT_DIFFERS_GOODS_VAT", goods.GoodsVat, item.RetailVat);
				checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_RETAIL_GOODS_VAT_DIFFERS_GOODS_VAT_S");
			}
		}
	}
}
