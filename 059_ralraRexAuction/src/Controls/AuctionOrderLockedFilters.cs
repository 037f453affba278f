using System;

namespace ralraRex.Auction.Controls
{
    /// <summary>
    /// Filters of the auction order filter that the user can't change.
    /// </summary>
    [Flags]
    public enum AuctionOrderLockedFilters
    {
        None = 0,
        Supplier = 1,
        Substance = 2
    }
}
