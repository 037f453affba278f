/*
 * Decides whether a cheque may have its discount calculated and builds a deduplicated list of
 * cheque item summaries, skipping internet-order request items.
 */
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.Discount2.BusinessObjects;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.ARMCasherNew
{
    public class DiscountPrepareGardelia : IDiscountPrepare
    {
        public bool AllowCalculateDiscount(CHEQUE cheque, bool allowInternetOrderDiscount)
        {
            // True here means refuse: the cheque is an internet order, such discounts are off, and
            // every item is a request item, which also holds for an empty item list.
            var returnVal = cheque.IsInternetOrder && !allowInternetOrderDiscount &&
                            !cheque.CHEQUE_ITEMS.Any(ci => !ci.IS_INTERNET_ORDER_REQUEST_ITEM);
            return !returnVal;
        }

        public IEnumerable<CHEQUEINFO_ITEM> GetChequeInfoItems(CHEQUE cheque)
        {
            // Items equal on lot, quantity, price and client-price flag collapse into one entry,
            // so two lines of quantity 1 give one item of quantity 1, not 2; the query runs lazily
            // on each enumeration.
            var cheqInfoItems =
                cheque.CHEQUE_ITEMS.Where(cItem => !cItem.IS_INTERNET_ORDER_REQUEST_ITEM)
                    .Distinct()
                    .GroupBy(s => new {s.ID_LOT_GLOBAL, QTY = s.QUANTITY, PRICE = s.LOT_PRICE_VAT_ORIGINAL, s.KEEP_CLIENT_PRICE})
                    .Select(s => s.Key)
                    .Distinct()
                    .Select(
                        s =>
                            new CHEQUEINFO_ITEM
                            {
                                ID_LOT_GLOBAL = s.ID_LOT_GLOBAL,
                                QTY = s.QTY,
                                PRICE = s.PRICE,
                                KEEP_CLIENT_PRICE = s.KEEP_CLIENT_PRICE
                            });
            return cheqInfoItems;
        }
    }
}
