namespace ralraRex.Auction.Client
{
    /// <summary>
    /// What an auction grid action does.
    /// </summary>
    public enum AuctionOperation
    {
        Add,
        Edit,
        Delete
    }
}
