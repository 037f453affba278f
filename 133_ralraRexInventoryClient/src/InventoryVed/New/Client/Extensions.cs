/*
 * Extension methods that split the gap between QUANTITY and a remainder into a shortage and a
 * surplus, each clipped at zero. Each pair uses either QUANTITY_REM or QUANTITY_REM_BEFORE_PROC.
 */
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client
{
    static class Extensions
    {
        /// <summary>
        /// Недостача
        /// </summary>
        public static decimal QUANTITY_SHORTAGE(this INVENTORY_VED_ITEM item)
        {
            // Example: remainder 10 and QUANTITY 7 give 3; QUANTITY 12 gives 0, because a surplus
            // never shows up as a negative shortage.
            decimal result = item.QUANTITY_REM - item.QUANTITY;

            return result > 0 ? result : 0;
        }

        /// <summary>
        /// Излишек
        /// </summary>
        public static decimal QUANTITY_EXCESS(this INVENTORY_VED_ITEM item)
        {
            // For any item, at most one of this value and QUANTITY_SHORTAGE is positive.
            decimal result = item.QUANTITY - item.QUANTITY_REM;

            return result < 0 ? 0 : result;
        }

        /// <summary>
        /// Недостача (до начала проводки)
        /// </summary>
        public static decimal QUANTITY_SHORTAGE_BEFORE_PROC(this INVENTORY_VED_ITEM item)
        {
            decimal result = item.QUANTITY_REM_BEFORE_PROC - item.QUANTITY;

            return result > 0 ? result : 0;
        }

        /// <summary>
        /// Излишек (до начала проводки)
        /// </summary>
        public static decimal QUANTITY_EXCESS_BEFORE_PROC(this INVENTORY_VED_ITEM item)
        {
            decimal result = item.QUANTITY - item.QUANTITY_REM_BEFORE_PROC;

            return result < 0 ? 0 : result;
        }
    }
}
