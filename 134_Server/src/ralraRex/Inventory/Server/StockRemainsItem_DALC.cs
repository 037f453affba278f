/*
 * Data access for stock remains, passing MV_STOCK_DETAIL as both names to the base constructor.
 */
using System.Collections;

using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Interfaces;
using ralraRex.Inventory.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Server {
	class StockRemainsItem_DALC : DALCBase {

		public StockRemainsItem_DALC() : base(typeof(StockRemainsItem), "MV_STOCK_DETAIL", "MV_STOCK_DETAIL") {
			mapper = new GoodMapper();
		}

		public IList LoadStockRemains(long idStore)
		{
			// Combines two conditions with And: ID_STORE equals the given id and REMAINS is
			// greater than zero. Entries with zero or negative remains are therefore left out.
			return LoadUniversal(new ParamSet("ID_STORE", idStore).And(new ParamSet("REMAINS", Predicate.GREATER, 0)));
		}

	}
}
