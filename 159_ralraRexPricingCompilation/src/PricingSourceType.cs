namespace ralraRex.Pricing.Compilation
{
    /// <summary>
    /// Тип ценового цикла.
    /// </summary>
    public enum PricingSourceType
    {
        /// <summary>
        /// Накладная.
        /// </summary>
        Invoice = 0,

        /// <summary>
        /// Переоценка.
        /// </summary>
        Revaluation = 1,

        /// <summary>
        /// Начальные остатки.
        /// </summary>
        ImportRemains = 2,

        /// <summary>
        /// Прайс-лист.
        /// </summary>
        PriceList = 3,

        /// <summary>
        /// Счет
        /// </summary>
        Bill = 4,

        /// <summary>
        /// Инвентаризация
        /// </summary>
        Inventory = 5,

        /// <summary>
        /// Письмо на возврат
        /// </summary>
        ReturnFromBuyer = 6,

        /// <summary>
        /// гос контракт
        /// </summary>
        GosContract = 7,

        /// <summary>
        /// доверенность
        /// </summary>
        TrustLetter = 8,

        /// <summary>
        /// This value has no description; the numbers are explicit and should stay stable.
        /// </summary>
        InvoiceOut = 9,

        /// <summary>
        /// Акционный прайс-лист (187, ralraRex.SyteTor)
        /// </summary>
        PriceListGardelia = 10,

        /// <summary>
        /// Обновление цен прайс-листов (155, ralraRex.PList.Data)
        /// </summary>
        TwoLw = 11,

        /// <summary>
        /// Производство (161, ralraRex.Production)
        /// </summary>
        Analitic = 12,

        // Имена, под которыми документы называют те же циклы (синонимы).
        Act = Revaluation,
        ActRevaluation = Revaluation,
        Remains = Revaluation,
        Documented = ImportRemains,
        priceList = PriceList,
        InventoryVed = Inventory,
        INVOICE_OUT = InvoiceOut
    }
}
