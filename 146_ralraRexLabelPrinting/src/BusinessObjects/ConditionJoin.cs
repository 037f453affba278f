namespace ralraRex.LabelPrinting.BusinessObjects
{
    /// <summary>
    /// How the parts of a condition group are joined.
    /// </summary>
    public enum ConditionJoin
    {
        And,
        Or
    }
}
