namespace ralraRex.LabelPrinting.BusinessObjects
{
    /// <summary>
    /// A printed item that says which barcode it carries, so the drawer picks the encoder by it.
    /// </summary>
    public interface IBarcodeItem
    {
        BarcodeType BarcodeType { get; }
    }
}
