/*
 * For movement documents, warns when the receiving store and the sending store have different
 * store types. The item is not used, so the outcome depends only on the two stores.
 */
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
	class SameStoreTypeLogic : ISupplierDataCheckLogic
	{
		public void InitParameters(ISupplierDataCheckParameter parameter)
		{
		}

		public void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
		{
			message = null;
			summaryMessage = null;
			if (environment.Source != SupplierDataCheckSource.Movement)
			{
				return;
			}

			var storeIn = cache.GetEntity<StoreProjection>(environment.IdStoreIn);
			var storeOut = cache.GetEntity<StoreProjection>(environment.IdStoreOut);

			// Stores are compared by type identifier only. The message names the receiving store's
			// type and name first, then the sending store's.
			if (storeIn.IdStoreType != storeOut.IdStoreType)
			{
				message = SysMessage.GetMessage("DATA_CONTROL_SAME_STORE_TYPE", storeIn.TypeName, storeIn.Name, storeOut.TypeName, storeOut.Name);
				summaryMessage = SysMessage.GetMessage("DATA_CONTROL_SAME_STORE_TYPE_S");
			}
		}
	}
}
