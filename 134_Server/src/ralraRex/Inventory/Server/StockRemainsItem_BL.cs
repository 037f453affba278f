/*
 * Internal business logic for stock remains that passes LoadStockRemains calls for a store id
 * straight to its StockRemainsItem_DALC.
 */
using ralraRex.Common;
using ralraRex.Inventory.BusinessObjects;
using System.Collections;

namespace ralraRex.Inventory.Server {
	internal class StockRemainsItem_BL : BusinessLogicBase {

		public override DALCBase mainDALC { get { return dalc; } }

		public IList LoadStockRemains(long idStore)
		{
			return dalc.LoadStockRemains(idStore);
		}

		private StockRemainsItem_DALC dalc = new StockRemainsItem_DALC();
	}
}
