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

        // Names the reserve handlers of 098 (ralraRex.EShop.Core) use for the same codes.
        NoAnswer = Unprocessed,
        NEW = Unprocessed,
        // A line the customer did not order at this level: left out of the next level's request.
        NOT_ORDERED = -3,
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

        // Names the order dispatcher and the reserve handlers of 098 (ralraRex.EShop.Core) use for
        // the same codes: a new bid, a bid sent to its first level, in process, reserved in full
        // or in part, failed, cancelled.
        Draft = Created,
        NEW = Created,
        SentToFirst = ReadyToProcess,
        Processing = InProcess,
        RESERVED = FullyProcessed,
        CheckoutCompleted = FullyProcessed,
        PROCESSED = PartlyProcessed,
        CheckoutCompletedWithEditing = PartlyProcessed,
        ERROR = Failed,
        CANCELLED = Canceled,
        // The level answered and confirmed the request without a reserve.
        CONFIRM = 30,
    }
}
