/*
 * Business logic component for inventory items, exposing an InventoryItem_DALC as its main data
 * access object.
 */
using ralraRex.Inventory.BusinessObjects;
using ralraRex.Common;

namespace ralraRex.Inventory.Server {
	public class InventoryItem_BL : BusinessLogicBase {

		public override DALCBase mainDALC { get { return dalc; } }

		private InventoryItem_DALC dalc = new InventoryItem_DALC();
	}
}
