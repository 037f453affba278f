/*
 * Flags an incoming-invoice line whose goods belong to none of the groups A, B, C, D, S or F. The
 * check runs only when the Reklama module is licensed.
 */
using ralraRex.CommonEx;
using ralraRex.MetaData;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
	class AbsentRKGoodsLogic : ISupplierDataCheckLogic
	{
		public void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
		{
			message = null;
			summaryMessage = null;
			if (LicenseChecker.TryModuleLicensed(LicensedModules.Reklama) == false)
			{
				return;
			}

			// Other document sources are skipped.
			if (environment.Source != SupplierDataCheckSource.Invoice)
			{
				return;
			}

			var goods = cache.GetEntity<SupplierDataCheckGoods>(item.IdGoods);
			// One matching group among all the goods' groups is enough to pass: groups X and F
			// pass, while group X alone is flagged.
			var goodsExists = goods.Groups.Exists(g =>
				g.Name == "A" ||
				g.Name == "B" ||
				g.Name == "C" ||
				g.Name == "D" ||
				g.Name == "S" ||
				g.Name == "F");

			if (!goodsExists)
			{
				message = SysMessage.GetMessage("DATA_CONTROL_ABSENT_RK_GOODS");
				summaryMessage = SysMessage.GetMessage("DATA_CONTROL_ABSENT_RK_GOODS_S");
			}
		}

		public void InitParameters(ISupplierDataCheckParameter parameter)
		{
		}
	}
}
