/*
 * Decides whether discounts may be calculated for a cheque and builds per-lot summaries of its
 * items.
 */
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.Discount2.BusinessObjects;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.ARMCasherNew
{
	public class DiscountPrepare : IDiscountPrepare
	{
		public bool AllowCalculateDiscount(CHEQUE cheque, bool allowInternetOrderDiscount)
		{
			// Only an internet order without permission blocks calculation; every other cheque is
			// allowed.
			var noInternetOrderDiscount = cheque.IsInternetOrder && !allowInternetOrderDiscount;

			return !noInternetOrderDiscount;
		}

		public IEnumerable<CHEQUEINFO_ITEM> GetChequeInfoItems(CHEQUE cheque)
		{
			// Items sharing lot, quantity, original VAT price and client-price flag collapse into
			// one entry; for example, two lines of lot A with quantity 1 and price 100 give a
			// single info item. The sequence is lazy and reads CHEQUE_ITEMS when enumerated.
			var info = cheque.CHEQUE_ITEMS.Distinct().GroupBy(s => new
			{
				s.ID_LOT_GLOBAL,
				QTY = s.QUANTITY,
				PRICE = s.LOT_PRICE_VAT_ORIGINAL,
				s.KEEP_CLIENT_PRICE
			}).Select(s => s.Key).Distinct().Select(s => new CHEQUEINFO_ITEM
			{
				ID_LOT_GLOBAL = s.ID_LOT_GLOBAL,
				QTY = s.QTY,
				PRICE = s.PRICE,
				KEEP_CLIENT_PRICE = s.KEEP_CLIENT_PRICE
			});

			return info;
		}
	}
}
