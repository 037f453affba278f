namespace ralraRex.EShop.Interfaces.Interfaces
{
    /// <summary>
    /// Статус заказа интернет-магазина (ESHOP_ORDER.STATUS, ESHOP_ORDER_STATUS_HISTORY.STATUS).
    /// Резервные статусы совпадают с кодами, которые читает SQL: -20 (нет резерва), 25 (частичный),
    /// 29 (полный) — как PartlyProcessed/FullyProcessed заявки; 30–33 — сборка (30, 32, 33 —
    /// статусы, из которых заказ можно отменить в клиенте). Остальные значения — порядковые.
    /// </summary>
    public enum OrderStatus
    {
        // Приём заказа с сайта
        New = 0,
        Created = 1,
        Edited = 2,
        Backup = 3,
        Payment = 4,
        Accepted = 5,
        Confirmed = 6,
        InProcessing = 7,
        SearchObject = 8,

        // Внутренняя обработка заказа
        BeginInternalProcessing = 10,
        CompletedInternalProcessing = 11,
        CompletedWithErrorsInternalProcessing = 12,
        RetryInternalProcessing = 13,
        DidNotGetAnItemFromPlist = 14,

        // Резервирование
        Processing = 20,
        НЕТ_РЕЗЕРВА_СОКЕТ = -20,
        ЧАСТИЧНЫЙ_РЕЗЕРВ = 25,
        ПОЛНОСТЬЮ_РЕЗЕРВ = 29,
        NotReserved = 21,
        Reserved = 22,
        MovingConfirmed = 23,

        // Сборка (коды проверки сборки заказа: 31 — собран и ждёт контроля, 32 — собран и
        // проконтролирован, 33 — по нему создан отложенный чек)
        Processed = 30,
        PartiallyAssembled = 31,
        Assembled = 32,

        // Доставка и выдача
        Shipping = 40,
        OrderToFilial = 41,
        Delivered = 42,
        Issued = 43,
        Complete = 44,
        Completed = 45,
        CompletePayment = 46,
        CompletePaymentPartial = 47,

        // Отмена и ошибки
        Canceled = -1,
        Cancelled = -2,
        CanceledByP_Eshop = -3,
        Annulled = -4,
        Rejected = -5,
        ClientRefuse = -6,
        SupplierRefuse = -7,
        SalesRefuse = -8,
        Error = -9,
        Refused = -10,
    }
}
