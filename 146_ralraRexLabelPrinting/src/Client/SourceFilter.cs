namespace ralraRex.LabelPrinting.Client
{
    /// <summary>
    /// Which control changed the label form's filter.
    /// </summary>
    public enum SourceFilter
    {
        None,
        Box,
        ShowUnchecked,
        SpecialPrice,
        UseSpecialPrice
    }
}
