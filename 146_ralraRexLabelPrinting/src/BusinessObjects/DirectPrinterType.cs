namespace ralraRex.LabelPrinting.BusinessObjects
{
    /// <summary>
    /// The printer language of direct printing (the templates are Zebra text).
    /// </summary>
    public enum DirectPrinterType
    {
        Zebra
    }
}
