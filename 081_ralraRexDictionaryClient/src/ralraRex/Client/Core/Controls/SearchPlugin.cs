namespace ralraRex.Client.Core.Controls
{
    /// <summary>
    /// Search source a control can use.
    /// </summary>
    public enum SearchPlugin
    {
        Goods,
        Stock,
        Service,

        // Лоты по приходным (фактическим) накладным, как их ищет перемещение между юр. лицами (127):
        // поиск по остаткам.
        FACT_INVOICE = Stock,

        // Синонимы: те же источники под именами, которыми их называют формы документов.
        Lots = Stock,
        LOT = Stock,
        ByStock = Stock,
        StockListFilter = Stock,
        UnitsWrapper = Stock,
        GoodsSearch = Stock,
        Barcode = Stock,
        GOODS = Goods,
        ByDictionary = Goods,
        GoodsShortView = Goods,
        DocumentItems = Goods,
        SERVICE = Service
    }
}
