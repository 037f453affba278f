/*
 * Contract for setting a bid line's status from a total quantity, and a bid's status, optionally
 * with its lines.
 */
using ralraRex.WholesaleBid.Data.Models;

namespace ralraRex.WholesaleBid.Data.Interfaces
{
    public interface IStatusChangingPolicy
    {
        void UpdateItemStatus(WHOLESALE_BID_ITEM item, int totalQuantity);
        void UpdateBidStatus(WHOLESALE_BID bid, bool updateItemsStatus = false);
    }
}
