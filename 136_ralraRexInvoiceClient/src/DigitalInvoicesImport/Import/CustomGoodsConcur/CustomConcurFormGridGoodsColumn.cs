namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    /// <summary>
    /// Колонки таблицы товаров формы сопоставления: данные поставщика и сопоставленного товара
    /// справочника. Имя значения — DataPropertyName колонки; порядок значений — порядок колонок
    /// по умолчанию.
    /// </summary>
    public enum CustomConcurFormGridGoodsColumn
    {
        TrustSupplierGoodsInfo,
        InvoiceItemGoodsCode,
        InvoiceItemGoodsBarcode,
        InvoiceItemGoodsName,
        InvoiceItemGoodsProducer,
        InvoiceItemGoodsCountry,
        InvoiceItemGoodsImportant,
        InvoiceItemGoodsRegisterPrice,
        InvoiceItemVatRate,
        ConcuredGoodsCode,
        ConcuredGoodsBarcode,
        ConcuredGoodsName,
        ConcuredGoodsProducer,
        ConcuredGoodsCountry,
        ConcuredGoodsImportant,
        ConcuredGoodsRegisterPrice,
        ConcuredGoodsVatRate
    }
}
