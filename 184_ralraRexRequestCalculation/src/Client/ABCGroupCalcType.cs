namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// По чему считается ABC-группа товара.
    /// </summary>
    public enum ABCGroupCalcType
    {
        Qty,
        Sum,
        Profit
    }
}
