/*
 * Business logic for inventory types. GetAllTypes delegates to its InventoryType_DALC, which is
 * also returned as the main data access object.
 */
using ralraRex.Inventory.BusinessObjects;
using ralraRex.Common;
using System.Collections;

namespace ralraRex.Inventory.Server {
	public class InventoryType_BL : BusinessLogicBase {

		public override DALCBase mainDALC { get { return dalc; } }

		public IList GetAllTypes() {
			return dalc.GetAllTypes();
		}

		private InventoryType_DALC dalc = new InventoryType_DALC();

	}
}
