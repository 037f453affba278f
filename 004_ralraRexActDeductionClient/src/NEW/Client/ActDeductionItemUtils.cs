/*
 * Detects duplicate lots in an act: IsDuplicateItem walks the act's items and returns the first
 * one that IsDuplicate matches to the given item, setting dup to null when none does.
 */
using ralraRex.ActDeduction.Client.NEW.BusinessObject;

namespace ralraRex.ActDeduction.Client.NEW.Client
{
    public class ActDeductionItemUtils
    {
        public static bool IsDuplicateItem(ACT_DEDUCTION obj, ACT_DEDUCTION_ITEM item, out ACT_DEDUCTION_ITEM dup)
        {
            dup = null;
            foreach (var i in obj.Items)
                if (IsDuplicate(i, item))
                {
                    dup = i;
                    return true;
                }
            return false;
        }

        public static bool IsDuplicate(ACT_DEDUCTION_ITEM x, ACT_DEDUCTION_ITEM y)
        {
            // x != y keeps an item already in the list from matching itself; only the lot id is
            // compared.
            return x != y && x.ID_LOT_GLOBAL == y.ID_LOT_GLOBAL;
        }
    }
}
