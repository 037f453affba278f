namespace ralraRex.LabelPrinting.Client
{
    /// <summary>
    /// Raised for each row before it is added to the label form, so the caller can fill it.
    /// </summary>
    public delegate void LabelPrintItemFillEventHandler(object sender, LabelPrintItemFillEventArgs e);
}
