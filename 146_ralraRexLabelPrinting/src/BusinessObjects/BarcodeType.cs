namespace ralraRex.LabelPrinting.BusinessObjects
{
    /// <summary>
    /// Which barcode an action prints; NotUsed is the default, the one not written to XML.
    /// </summary>
    public enum BarcodeType
    {
        NotUsed,
        External,
        Internal,
        Code
    }
}
