namespace ralraRex.LabelPrinting.BusinessObjects
{
    /// <summary>
    /// The comparison of a condition expression (stored by name in OP).
    /// </summary>
    public enum ExpressionOperation
    {
        Eq,
        Lt,
        LtOrEq,
        Gt,
        GtOrEq,
        In,
        Between,
        StartsWith,
        Contains,
        EndWith
    }
}
