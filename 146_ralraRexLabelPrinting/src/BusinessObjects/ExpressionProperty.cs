namespace ralraRex.LabelPrinting.BusinessObjects
{
    /// <summary>
    /// What a condition expression tests (stored by name in PROPERTY).
    /// </summary>
    public enum ExpressionProperty
    {
        LastOperationResult,
        OldPrice,
        GoodsGroup
    }
}
