namespace ralraRex.Client.Core.Controls
{
    /// <summary>
    /// How a search is run: by text, by barcode, or within stock.
    /// </summary>
    public enum SearchType
    {
        ByText,
        ByBarcode,
        StockInplace
    }
}
