namespace ralraRex.WholesaleBid.Data.Models
{
    /// <summary>
    /// Numeric values are stored in STATUS columns, so existing values must not be renumbered.
    /// </summary>
    public enum BidItemStatus
    {
        Unprocessed = 0,
        PartlyProcessed = 25,
        FullyProcessed = 29,

        Failed = -1,
    }

    /// <summary>
    /// The negative values mark end states outside the normal processing order.
    /// </summary>
    public enum BidStatus
    {
        Created = 0,
        ReadyToProcess = 10,
        InProcess = 20,
        PartlyProcessed = 25,
        FullyProcessed = 29,

        Failed = -1,
        Canceled = -2,
    }
}
