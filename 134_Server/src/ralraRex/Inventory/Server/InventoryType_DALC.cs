/*
 * Data access for inventory types mapped to INVENTORY_TYPE. GetAllTypes calls Load with a ParamSet
 * built without any parameters.
 */
using System.Collections;
using ralraRex.Common;
using ralraRex.Inventory.BusinessObjects;
using ralraRex.Common.Params;
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Server {
	class InventoryType_DALC : DALCBase {

		public InventoryType_DALC() : base(typeof(InventoryType), "INVENTORY_TYPE") {
			mapper = new GoodMapper();
		}

		public IList GetAllTypes() {
			return Load(new ParamSet());
		}
	}
}
