namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Операция обмена с ГИС "Маркировка".
    /// Модуль значения - номер схемы документа, который операция отправляет или ожидает во входящих документах
    /// (отправляется как doc_type и служит фильтром списка документов). Вторая операция той же схемы
    /// берет отрицательное значение, последующие - номер схемы с дополнительной цифрой.
    /// </summary>
    public enum EKizOperation
    {
        /// <summary>Операция не задана.</summary>
        None = 0,

        // 210 - запрос информации о КИЗ / 211 - информация о КИЗ
        f210 = 210,
        KizInfo = -210,
        QueryKizInfo = 2101,
        QUERY_PACKINGS = 2102,
        TransferToErrorOfSSCC = 2103,

        // 250 - отзыв, 251 - отказ отправителя, 252 - отказ получателя
        RecallOrDestructionOfMarkedGoods = 250,
        ImplementDocSellerProposedDocSellerRefusedFinishedFacts = -250,
        RegisterMoveMarkedStock = 2501,
        RegisterSenderRejectInvoices = 251,
        RegisterReceiverRejectionInvoices = 252,

        // 381 - отгрузка агенту, 382 - приемка от агента
        SEND_OUTCOME_FROMAGENT = 381,
        AgentAcceptance = 382,

        // 391 - возврат в оборот
        AttachDocSellerPlacedFacts = 391,

        // 415 - отгрузка, 416 - приемка, 417 - отгрузка по льготе
        send_shipment = 415,
        lk_receive_status_change = -415,
        GetSgtinAcceptKizStatus = 4151,
        ReverseInvoiceGisApi = 416,
        Load = -416,
        LoadKM = 4161,
        StateDispatch = 417,

        // 431 - перемещение между местами деятельности, 441/442 - отгрузка и приемка незарегистрированного участника
        PLACE = 431,
        COMM_ACCEPT = -431,
        MoveUnregisteredOrder = 441,
        receive_unregistered_order = 442,

        // 472 - возврат, 473 - перемещение по льготе
        MoveReturn = 472,
        OperationMoving = 473,
        OperationMovingIntroduction = -473,

        // 511 - розничная продажа, 521 - отпуск по рецепту, 531 - выдача для медицинского применения
        SendChequeIndividualReceiptSaleMessage = 511,
        USE_LP = 521,
        SEND_OUTCOME_HEALTHCARE = 531,
        REGISTER_OUTCOME_ACCEPTATION = -531,

        // 541 - уничтожение, 542 - передача на уничтожение, 552 - вывод из оборота, 553 - вывод без ККТ
        MarkMovDest = 541,
        MarkMasterSing1 = 542,
        MarkMasterLoadFTNoActive = -542,
        ImplementDocAggregationWithdrawalPrDocResult = 552,
        WithdrawalWithoutKkt = 553,

        // 601 - уведомление об отгрузке
        MoveOrderNotification = 601,
        NullValueGisApi = -601,
        GetInvoiceApprovedDocumentStatus2 = 6011,

        // 602 - уведомление о приемке (подтверждение получателя)
        SetStateNnt = 602,
        DirectInvoice = -602,
        InvoiceOutNotification = 6021,
        internal_document_acceptation = 6022,
        ACCEPT_INCOME_FROMTHIRDPARTY = 6023,
        ReverseInvoiceDirectRoaming = 6024,

        // 603 - уведомление об ошибках приемки
        SetNntRejected = 603,
        InvoiceError = -603,
        InvoiceOutErrorNotification = 6031,
        internal_document_refusal = 6032,
        REJECT_INCOME_FROMTHIRDPARTY = 6033,
        SendReportOutInfoControlResult = 6034,

        // 609 - уведомление об оприходовании, 617/618 - уведомления по агентским и льготным отгрузкам
        InvoiceOutPlan = 609,
        B2B_SENT = 617,
        LGOTA_SENT = -617,
        SEND_REVERSE_COMMISSIONED_INVOICEOUT = 618,
        QUERY_REVERSE_COMMISSIONED_INVOICEOUTS = -618,

        // 701 - подтверждение, 702 - оприходование
        RECEIPT_DOCUMENT_CREATE = 701,
        SEND_INVOICEOUT = -701,
        DirectInvoiceGisApi = 7011,
        ReceiveApprovedReverse = 7012,
        PlanInvoiceOutReversing = 7013,
        f701 = 7014,
        Posting = 702,
        B2B_RECEIPT_ACCEPT = -702,

        // 911 - расформирование короба
        KizUnpackAggregation = 911
    }
}
