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
        None,
        // Открыть подбор панели без особого режима (кнопка "Добавить" перемещения между юр. лицами, 127).
        LastUsedPlugin = None,

        // Синонимы: те же режимы под именами, которыми их называют формы документов.
        Search = ByText,
        ByName = ByText,
        Name = ByText,
        SimpleSearch = ByText,
        Code = ByText,
        Default = ByText,
        Unknown = ByText,
        Goods = ByText,
        ItemsOnStore = ByText,
        Barcode = ByBarcode,
        NewItemByBarcode = ByBarcode,
        ExistingItemByBarcode = StockInplace,
        ShowGoods = None,
        Silent = None
    }
}
