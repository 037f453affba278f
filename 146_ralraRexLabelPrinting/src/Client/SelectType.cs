namespace ralraRex.LabelPrinting.Client
{
    /// <summary>
    /// Which rows a selection command of the label form ticks.
    /// </summary>
    public enum SelectType
    {
        All,
        None,
        Invert,
        DeselectNoExternalBarcode,
        DeselectMultiScaling,
        SelectNotPrinted,
        SelectWithDecreasedPrice,
        SelectWithIncreasedPrice
    }
}
