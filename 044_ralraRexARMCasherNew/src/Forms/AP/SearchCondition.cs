namespace ralraRex.ARMCasherNew.Forms.AP
{
    /// <summary>
    /// Field a product search matches against; None means no condition.
    /// </summary>
    public enum SearchCondition
    {
        MNN,
        TradeName,
        None,

        // Синоним: по действующему веществу (МНН).
        Active = MNN
    }
}
