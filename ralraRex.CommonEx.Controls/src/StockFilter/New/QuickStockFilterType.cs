namespace ralraRex.CommonEx.StockFilter.New
{
    /// <summary>
    /// По чему ищет строка быстрого поиска фильтра остатков.
    /// </summary>
    public enum QuickStockFilterType
    {
        /// <summary>Название товара.</summary>
        GoodsName = 0,
        Goods = GoodsName,

        /// <summary>Штрихкод.</summary>
        BarCode = 1,
        Barcode = BarCode,

        /// <summary>Код товара (внутренний штрихкод с префиксом 2).</summary>
        Product = 2,

        /// <summary>Группа классификатора товаров.</summary>
        GoodsClassifier = 3
    }
}
