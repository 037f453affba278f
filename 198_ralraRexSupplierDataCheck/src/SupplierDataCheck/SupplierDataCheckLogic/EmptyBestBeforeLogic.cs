/*
 * Warns when a line's best-before date holds DateTime.MinValue, the default of an unset date;
 * other lines leave checkMessages untouched.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
	class EmptyBestBeforeLogic : BaseSupplierDataCheckLogic
	{
		public override void InnerCheck(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, SupplierDataCheckMessages checkMessages, IEntityCache cache)
		{
			// Only the exact minimum value counts as empty, so any real date passes, even a past
			// one.
			if (item.BestBefore == DateTime.MinValue)
			{
				checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_EMPTY_BEST_BEFORE");
				checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_EMPTY_BEST_BEFORE_S");
			}
		}
	}
}
