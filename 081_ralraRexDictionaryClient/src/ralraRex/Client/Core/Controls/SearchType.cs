namespace ralraRex.Client.Core.Controls
{
    /// <summary>
    /// How a search is run: by text, by barcode, or within stock; None opens the search with no
    /// particular mode (the document's add button).
    /// </summary>
    public enum SearchType
    {
        ByText,
        ByBarcode,
        StockInplace,
        None
    }
}
