/*
 * Splits the unprocessed internet orders from INTERNET_ORDER_BL into new, saved and express lists.
 * RefreshOrders rebuilds all three under one lock, so two refreshes cannot interleave.
 */
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMUtils;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;

namespace ralraRex.ARMCasherNew
{
	internal class SortedOrders
	{
		private readonly INTERNET_ORDER_BL _bl;
		private object _locker = new object();

		public SortedOrders()
		{
			_bl = new INTERNET_ORDER_BL();
			NewOrders = new List<INTERNET_ORDER>();
			SavedOrders = new List<INTERNET_ORDER>();
			ExpressOrders = new List<INTERNET_ORDER>();
		}

		public List<INTERNET_ORDER> NewOrders { get; private set; }
		public bool HasNewOrders => NewOrders.Count > 0;

		public List<INTERNET_ORDER> SavedOrders { get; private set; }
		public bool HasSavedOrders => SavedOrders.Count > 0;

		public List<INTERNET_ORDER> ExpressOrders { get; private set; }
		public bool HasExpressOrders => ExpressOrders.Count > 0;

		public void RefreshOrders()
		{
			lock (_locker)
			{
				// When offline the lists keep their previous contents rather than being emptied.
				if (!DBUtils.IsOnline) return;

				NewOrders.Clear();
				SavedOrders.Clear();
				ExpressOrders.Clear();

				var unprocOrders = _bl.GetUnprocInternetOrders();

				NewOrders.AddRange(unprocOrders.Where(io => io.DOCUMENT_STATE == "NEW"));
				SavedOrders.AddRange(unprocOrders.Where(io => io.DOCUMENT_STATE == "SAVE"));
				// Express is matched on delivery type, not state, so an express order also lands
				// in NewOrders or SavedOrders when its state is NEW or SAVE.
				ExpressOrders.AddRange(unprocOrders.Where(x => x.DELIVERY_TYPE == "EXPRESS"));
			}
		}
	}
}
