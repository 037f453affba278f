/*
 * Flags an incoming-invoice line whose goods have no AP record for the document's store in group
 * A, B, C, D or S. The check runs only when the Reklama module is licensed.
 */
using ralraRex.CommonEx;
using ralraRex.MetaData;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using System;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
	class AbsentAPAUABCDSGoodsLogic : ISupplierDataCheckLogic
	{
		public void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
		{
			message = null;
			summaryMessage = null;

			// Without the module licence the check passes silently, with both messages left null.
			if (LicenseChecker.TryModuleLicensed(LicensedModules.Reklama) == false)
			{
				return;
			}

			if (environment.Source != SupplierDataCheckSource.Invoice)
			{
				return;
			}

			// The AP record is looked up per goods and store pair, so the same goods can pass in
			// one store and fail in another.
			var goodsAp = cache.GetEntity<SupplierDataCheckAp>(Tuple.Create(item.IdGoods, environment.IdStore));
			var goodsApExists = goodsAp != null && (goodsAp.Group == "A" || goodsAp.Group == "B" || goodsAp.Group == "C" || goodsAp.Group == "D" || goodsAp.Group == "S");

			if (goodsAp == null || goodsAp.Group == "X" || !goodsApExists)
			{
				message = SysMessage.GetMessage("DATA_CONTROL_ABSENT_APAUABCDS_GOODS");
				summaryMessage = SysMessage.GetMessage("DATA_CONTROL_ABSENT_APAUABCDS_GOODS_S");
			}
		}

		public void InitParameters(ISupplierDataCheckParameter parameter)
		{
		}
	}
}
