using System;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.PurchaseContractRebind
{
    /// <summary>
    /// Lines of a rebind document.
    /// </summary>
    public static class PurchaseContractRebindItemUtils
    {
        /// <summary>
        /// A lot line repeats a line of the same lot; a goods line (no lot) one of the same goods
        /// without a lot.
        /// </summary>
        public static bool IsDuplicate(PURCHASE_CONTRACT_REBIND_ITEM sourceItem, PURCHASE_CONTRACT_REBIND_ITEM newItem)
        {
            if (newItem.ID_LOT_GLOBAL != Guid.Empty)
                return sourceItem.ID_LOT_GLOBAL == newItem.ID_LOT_GLOBAL;
            return sourceItem.ID_LOT_GLOBAL == Guid.Empty && sourceItem.ID_GOODS == newItem.ID_GOODS;
        }
    }
}
