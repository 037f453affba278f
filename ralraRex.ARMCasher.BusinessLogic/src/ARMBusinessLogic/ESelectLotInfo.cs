namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// По какому условию SelectLotInfo отбираются партии.
    /// </summary>
    public enum ESelectLotInfo
    {
        /// <summary>По сроку годности.</summary>
        BestBefore
    }
}
