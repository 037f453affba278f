namespace ralraRex.LabelPrinting.BusinessObjects
{
    /// <summary>
    /// Whether the previous action of a scenario printed the item (stored as an integer parameter).
    /// </summary>
    public enum LastOperationResult
    {
        ItemPrinted,
        ItemNotPrinted
    }
}
