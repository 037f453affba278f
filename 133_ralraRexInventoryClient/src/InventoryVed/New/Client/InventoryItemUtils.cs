/*
 * Finds duplicate inventory items. Two different item objects count as duplicates when they share
 * a non-empty global lot ID, and IsDuplicateItem returns the first such item in document order
 * through dup.
 */
using System;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client
{
    public class InventoryItemUtils
    {
        public static bool IsDuplicateItem(INVENTORY_VED obj, INVENTORY_VED_ITEM item, out INVENTORY_VED_ITEM dup)
        {
            dup = null;
            foreach (INVENTORY_VED_ITEM _item in obj.ITEMS)
            {
                if (IsDuplicate(_item, item))
                {
                    dup = _item;
                    return true;
                }
            }
            return false;
        }

        public static bool IsDuplicate(INVENTORY_VED_ITEM x, INVENTORY_VED_ITEM y)
        {
            return (!ReferenceEquals(x, y)) && (x.ID_LOT_GLOBAL != Guid.Empty && x.ID_LOT_GLOBAL == y.ID_LOT_GLOBAL);
        }
    }
}
