/*
 * Checks whether a return item repeats the lot of another item already in the act. IsDuplicateItem
 * scans the act's items with the pair test IsDuplicate and hands back the first match through an
 * out parameter.
 */
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client
{
    public class ActReturnFromBuyerItemUtils
    {
        public static bool IsDuplicateItem(ACT_RETURN_FROM_BUYER obj, ACT_RETURN_FROM_BUYER_ITEM item,
                                           out ACT_RETURN_FROM_BUYER_ITEM dup)
        {
            // dup stays null whenever false is returned, so callers may read it only after a true
            // result.
            dup = null;
            foreach (ACT_RETURN_FROM_BUYER_ITEM i in obj.Items)
            {
                if (IsDuplicate(i, item))
                {
                    dup = i;
                    return true;
                }
            }
            return false;
        }

        public static bool IsDuplicate(ACT_RETURN_FROM_BUYER_ITEM x, ACT_RETURN_FROM_BUYER_ITEM y)
        {
            // The x != y test keeps an item already in obj.Items from matching itself. An empty
            // lot Guid never counts, so lines without a lot may repeat freely.
            return (x != y && x.ID_LOT_GLOBAL != System.Guid.Empty && x.ID_LOT_GLOBAL == y.ID_LOT_GLOBAL);
        }
    }
}
