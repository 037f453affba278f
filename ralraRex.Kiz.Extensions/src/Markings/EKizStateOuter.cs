namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Внешнее состояние КИЗ в обмене с ГИС "Маркировка".
    /// Значение хранится в базе вместе с КИЗ: по нему незакрытая операция продолжается с нужного шага.
    /// Числовой суффикс имени совпадает со значением. Значения растут по ходу каждой операции:
    /// кеш состояний хранит наибольшее достигнутое.
    /// </summary>
    public enum EKizStateOuter
    {
        /// <summary>Состояние не определено (ошибка вне шага, проверка связи).</summary>
        None = -1,
        /// <summary>Начало операции: первый шаг задания.</summary>
        None_0 = 0,
        /// <summary>Связь с сервисом установлена.</summary>
        Connected = 1,
        /// <summary>Операция завершена, продолжать нечего.</summary>
        Completed = 9999,

        // Возврат
        ActReturnSent_374 = 374,
        ActReturnReceive_385 = 385,
        ReceiveKizAndBalanceForActReturn_388 = 388,

        // Ввод в оборот / отказ от перемещения / вывод без ККТ
        Introduced = 1001,
        // Отзыв, отказы
        AT_SERVER_CREATE = 1002,
        // Уничтожение
        MarkDestructionReceived = 1003,

        // Отгрузка через агента, выдача для медицинского применения
        R1 = 1011,
        R3 = 1013,
        R4 = 1014,

        // Отгрузка (415)
        wr_37Sent = 1031,
        wr_23Sent = 1032,
        wr_42Statuses = 1033,

        // Отгрузка по льготе и плановое выбытие
        InvoiceOutB0Load = 1100,
        InvoiceOutB2toB5InvoiceOut = 1125,
        InvoiceOutB3toB5Load = 1135,

        // Обратная отгрузка по договору комиссии
        SENDED_REVERSE_COMMISSIONED_INVOICEOUT = 1200,
        COMISSIONED_INVOICEOUT = 1201,
        PARTIALLY_COMMISSIONED_INVOICEOUT = 1202,

        // Обратная отгрузка, розница, отгрузка незарегистрированному участнику
        ReceivedByRecipientWaitPackingNotification = 1301,
        InCirculation = 1302,
        OnMarking = 1303,
        Sold = 1300,

        // Приемка по договору комиссии и по льготе
        SENDING = 1400,
        SENT = 1401,
        WAIT_RECEIVE = 1402,

        // Приемка (прямой и обратный порядок)
        Начало = 1500,
        BarcodeReady = 1501,
        Отгружен = 1502,

        // Оприходование
        Registered = 1600,

        // Приемка от агента
        Created = 1700,
        Rejected = 1701,
        RejectConfirmed = 1702,

        // Сведения о КИЗ, упаковке, приостановке
        LOAD_PACKINGS = 1800,
        ReadyForImporting = 1801,
        Состав_СИ_получен = 1802,
        ReadyToUnpack = 1803,

        // Перемещение, отпуск по рецепту
        Placed = 1900,
        ReadyToAccept = 1901,
        MovingConsignmentKizRegistered = 1902
    }
}
