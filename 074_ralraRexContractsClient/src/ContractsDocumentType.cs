namespace ralraRex.Contracts.Client
{
    /// <summary>
    /// Тип документа, оформляемого по договору. Документы называют один тип под разными именами:
    /// такие имена даны здесь как синонимы основного.
    /// </summary>
    public enum ContractsDocumentType
    {
        /// <summary>
        /// Тип не задан
        /// </summary>
        None = 0,
        /// <summary>
        /// Любой документ
        /// </summary>
        Any,
        /// <summary>
        /// Счет фактура
        /// </summary>
        Invoice,
        /// <summary>
        /// Счет фактура импорт по остаткам
        /// </summary>
        ImportRemains,
        /// <summary>
        /// Партионный возврат от покупателя
        /// </summary>
        ReturnFromBuyerLot,
        /// <summary>
        /// Привязка к контракту поступления
        /// </summary>
        PurshaseContractsRebind,
        /// <summary>
        /// Возвраты поставщику
        /// </summary>
        Return2Contractor,
        /// <summary>
        /// Реализация
        /// </summary>
        InvoiceOut,
        /// <summary>
        /// Счет
        /// </summary>
        Bill,
        /// <summary>
        /// Возвраты от покупателя
        /// </summary>
        ReturnFromBuyer,
        /// <summary>
        /// Перемещение
        /// </summary>
        Movement,
        /// <summary>
        /// Производство
        /// </summary>
        Production,
        /// <summary>
        /// Акт возврата покупателю (партионный)
        /// </summary>
        PriceIn,
        /// <summary>
        /// Акт возврата покупателю
        /// </summary>
        PriceOut,
        /// <summary>
        /// Заказ поставщику
        /// </summary>
        PriceList,
        /// <summary>
        /// Логистика заказа
        /// </summary>
        Logistic,

        Reception = Invoice,
        DOCUMENT_INVOICE = Invoice,
        PIVNEU = Invoice,
        SalInvoice = Invoice,
        Incoming = ImportRemains,
        InitialBalance = ImportRemains,
        ActReturnToContractor = Return2Contractor,
        ReturnToContractor = Return2Contractor,
        INVOICE_OUT = InvoiceOut,
        SALE_UE = InvoiceOut,
        ACT_RETURN_FROM_BUYER_IN = ReturnFromBuyer,
        MOVEMENT = Movement,
    }
}
