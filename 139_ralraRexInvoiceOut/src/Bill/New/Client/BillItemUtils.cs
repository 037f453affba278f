/*
 * Finds repeated bill lines: IsDuplicate compares two lines, and IsDuplicateItem scans a bill's
 * Items and returns the first line that matches the given one, with dup left null when none does.
 */
using System;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;

namespace ralraRex.InvoiceOut.Bill.New.Client
{
    public class BillItemUtils
    {
        public static bool IsDuplicate(BILL_ITEM x, BILL_ITEM y)
        {
            // The reference check stops a line from matching itself. A line with a lot never
            // matches a line without one, even when both have the same goods id.
            return
                x != y &&
                (
                    (x.ID_LOT_GLOBAL != Guid.Empty && x.ID_LOT_GLOBAL == y.ID_LOT_GLOBAL)
                    ||
                    (
                        x.ID_LOT_GLOBAL == Guid.Empty && y.ID_LOT_GLOBAL == Guid.Empty &&
                        x.ID_GOODS == y.ID_GOODS &&
                        x.ID_CONTRACTS_GOODS_GLOBAL == y.ID_CONTRACTS_GOODS_GLOBAL
                    )
                );
        }

        public static bool IsDuplicateItem(BILL obj, BILL_ITEM item, out BILL_ITEM dup)
        {
            dup = null;
            foreach (var x in obj.Items)
            {
                if (IsDuplicate(x, item))
                {
                    dup = x;
                    return true;
                }
            }
            return false;
        }
    }
}
