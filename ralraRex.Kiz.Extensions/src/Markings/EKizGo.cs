/*
 * Each member is a step whose KizGo attribute gives the state it starts from and the state it
 * leads to. Steps chain when one step's target equals the next step's source, mostly from None_0
 * to Completed. Numbering starts at 1, so default(EKizGo), which is 0, names no member. Several
 * members share the same pair of states, so the pair alone does not identify a step.
 */
namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Переход шага задания: из какого внешнего состояния КИЗ шаг выполняется и в какое переводит.
    /// Состояния перехода задаются атрибутом <see cref="KizGoAttribute"/> и читаются через <see cref="_EKizGo"/>.
    /// </summary>
    public enum EKizGo
    {
        /// <summary>
        /// ActReturnSent, ActReturnReceive, KizCheckSource and InvoiceSendNotification run in turn
        /// through ActReturnSent_374, ActReturnReceive_385 and ReceiveKizAndBalanceForActReturn_388
        /// to Completed.
        /// </summary>
        [KizGo(EKizStateOuter.None_0, EKizStateOuter.ActReturnSent_374)]
        ActReturnSent = 1,

        [KizGo(EKizStateOuter.ActReturnSent_374, EKizStateOuter.ActReturnReceive_385)]
        ActReturnReceive = 2,

        [KizGo(EKizStateOuter.ActReturnReceive_385, EKizStateOuter.ReceiveKizAndBalanceForActReturn_388)]
        KizCheckSource = 3,

        [KizGo(EKizStateOuter.ReceiveKizAndBalanceForActReturn_388, EKizStateOuter.Completed)]
        InvoiceSendNotification = 4,

        /// <summary>
        /// KizIsOut and KizReceived form a two-step chain through Introduced; Release and Reject
        /// use exactly the same pair of states.
        /// </summary>
        [KizGo(EKizStateOuter.None_0, EKizStateOuter.Introduced)]
        KizIsOut = 5,

        [KizGo(EKizStateOuter.Introduced, EKizStateOuter.Completed)]
        KizReceived = 6,

        /// <summary>
        /// Ф1_OLD leads to AT_SERVER_CREATE and Ф1_NEW completes from there. Ф2_NEW and KizBase go
        /// from None_0 straight to Completed in a single step.
        /// </summary>
        [KizGo(EKizStateOuter.None_0, EKizStateOuter.AT_SERVER_CREATE)]
        Ф1_OLD = 7,

        [KizGo(EKizStateOuter.AT_SERVER_CREATE, EKizStateOuter.Completed)]
        Ф1_NEW = 8,

        [KizGo(EKizStateOuter.None_0, EKizStateOuter.Completed)]
        Ф2_NEW = 9,

        [KizGo(EKizStateOuter.None_0, EKizStateOuter.Completed)]
        KizBase = 10,

        [KizGo(EKizStateOuter.None_0, EKizStateOuter.Introduced)]
        Release = 11,

        [KizGo(EKizStateOuter.Introduced, EKizStateOuter.Completed)]
        Reject = 12,

        /// <summary>
        /// MasterDestruction and MovDestToNotVerify both lead into MarkDestructionReceived, which
        /// GetCodesLoad then completes.
        /// </summary>
        [KizGo(EKizStateOuter.None_0, EKizStateOuter.MarkDestructionReceived)]
        MasterDestruction = 13,

        [KizGo(EKizStateOuter.None_0, EKizStateOuter.MarkDestructionReceived)]
        MovDestToNotVerify = 14,

        [KizGo(EKizStateOuter.MarkDestructionReceived, EKizStateOuter.Completed)]
        GetCodesLoad = 15,

        /// <summary>
        /// INVOICE_REQUEST, INVOICE_CANCEL, INVOICE_WAITING and INVOICE_ACCEPT pass R1, R3 and R4
        /// to Completed. HEALTH_CARE enters the same chain at R4, so only INVOICE_ACCEPT follows
        /// it.
        /// </summary>
        [KizGo(EKizStateOuter.None_0, EKizStateOuter.R4)]
        HEALTH_CARE = 16,

        [KizGo(EKizStateOuter.None_0, EKizStateOuter.R1)]
        INVOICE_REQUEST = 17,

        [KizGo(EKizStateOuter.R1, EKizStateOuter.R3)]
        INVOICE_CANCEL = 18,

        [KizGo(EKizStateOuter.R3, EKizStateOuter.R4)]
        INVOICE_WAITING = 19,

        [KizGo(EKizStateOuter.R4, EKizStateOuter.Completed)]
        INVOICE_ACCEPT = 20,

        /// <summary>
        /// TradeParticipan, SKK and SaleStatuses lead through wr_37Sent and wr_23Sent to
        /// wr_42Statuses. _export reaches wr_42Statuses directly, and SaleForVIP completes either
        /// path.
        /// </summary>
        [KizGo(EKizStateOuter.None_0, EKizStateOuter.wr_37Sent)]
        TradeParticipan = 21,

        [KizGo(EKizStateOuter.wr_37Sent, EKizStateOuter.wr_23Sent)]
        SKK = 22,

        [KizGo(EKizStateOuter.wr_23Sent, EKizStateOuter.wr_42Statuses)]
        SaleStatuses = 23,

        [KizGo(EKizStateOuter.None_0, EKizStateOuter.wr_42Statuses)]
        _export = 24,

        [KizGo(EKizStateOuter.wr_42Statuses, EKizStateOuter.Completed)]
        SaleForVIP = 25,

        /// <summary>
        /// InvoiceOutB2toB5InvoiceOut is reached either by InvoiceOutB0toB2 and then
        /// InvoiceOutB0toB3 via InvoiceOutB0Load, or by PlanInvoiceOutB0Query in one step.
        /// InvoiceOutB2toB5 and InvoiceOutB3toB5 then finish via InvoiceOutB3toB5Load.
        /// </summary>
        [KizGo(EKizStateOuter.None_0, EKizStateOuter.InvoiceOutB0Load)]
        InvoiceOutB0toB2 = 26,

        [KizGo(EKizStateOuter.InvoiceOutB0Load, EKizStateOuter.InvoiceOutB2toB5InvoiceOut)]
        InvoiceOutB0toB3 = 27,

        [KizGo(EKizStateOuter.None_0, EKizStateOuter.InvoiceOutB2toB5InvoiceOut)]
        PlanInvoiceOutB0Query = 28,

        [KizGo(EKizStateOuter.InvoiceOutB2toB5InvoiceOut, EKizStateOuter.InvoiceOutB3toB5Load)]
        InvoiceOutB2toB5 = 29,

        [KizGo(EKizStateOuter.InvoiceOutB3toB5Load, EKizStateOuter.Completed)]
        InvoiceOutB3toB5 = 30,

        /// <summary>
        /// Four-step chain through SENDED_REVERSE_COMMISSIONED_INVOICEOUT, COMISSIONED_INVOICEOUT
        /// and PARTIALLY_COMMISSIONED_INVOICEOUT to Completed.
        /// </summary>
        [KizGo(EKizStateOuter.None_0, EKizStateOuter.SENDED_REVERSE_COMMISSIONED_INVOICEOUT)]
        _103_QUERY_REVERSE_COMMISSIONED_INVOICEOUT = 31,

        [KizGo(EKizStateOuter.SENDED_REVERSE_COMMISSIONED_INVOICEOUT, EKizStateOuter.COMISSIONED_INVOICEOUT)]
        _22_INFO_DOC = 32,

        [KizGo(EKizStateOuter.COMISSIONED_INVOICEOUT, EKizStateOuter.PARTIALLY_COMMISSIONED_INVOICEOUT)]
        _25_INFO_PROCEED_DOC = 33,

        [KizGo(EKizStateOuter.PARTIALLY_COMMISSIONED_INVOICEOUT, EKizStateOuter.Completed)]
        _27_INFO_SSCC_FOR_INVOICE = 34,

        /// <summary>
        /// InCirculation is reached by MakeAggregationHierarchy, after RepeatSgtinAcceptKizStatus,
        /// or by SendChequeIndividualReceiptSaleMessage. ReverseReceivedByRecipient and
        /// SendChequeIndividualReceiptSaleMessageReverse both lead on to OnMarking, which
        /// SendUnregisteredOrderReverse also reaches from Sold.
        /// </summary>
        [KizGo(EKizStateOuter.None_0, EKizStateOuter.ReceivedByRecipientWaitPackingNotification)]
        RepeatSgtinAcceptKizStatus = 35,

        [KizGo(EKizStateOuter.ReceivedByRecipientWaitPackingNotification, EKizStateOuter.InCirculation)]
        MakeAggregationHierarchy = 36,

        [KizGo(EKizStateOuter.InCirculation, EKizStateOuter.OnMarking)]
        ReverseReceivedByRecipient = 37,

        /// <summary>
        /// ReverseWaitPackingNotificationReceived and RepeatGetSgtinAcceptKizStatusReverse both
        /// complete from OnMarking.
        /// </summary>
        [KizGo(EKizStateOuter.OnMarking, EKizStateOuter.Completed)]
        ReverseWaitPackingNotificationReceived = 38,

        [KizGo(EKizStateOuter.None_0, EKizStateOuter.Sold)]
        SendUnregisteredOrder = 39,

        [KizGo(EKizStateOuter.Sold, EKizStateOuter.OnMarking)]
        SendUnregisteredOrderReverse = 40,

        [KizGo(EKizStateOuter.None_0, EKizStateOuter.InCirculation)]
        SendChequeIndividualReceiptSaleMessage = 41,

        [KizGo(EKizStateOuter.InCirculation, EKizStateOuter.OnMarking)]
        SendChequeIndividualReceiptSaleMessageReverse = 42,

        [KizGo(EKizStateOuter.OnMarking, EKizStateOuter.Completed)]
        RepeatGetSgtinAcceptKizStatusReverse = 43,

        /// <summary>
        /// Member SENT leads to state SENDING and member READY to state SENT, so a member's name is
        /// not the state it produces. CONDUCTED and DOCUMENT_CONDUCTED finish the chain through
        /// WAIT_RECEIVE.
        /// </summary>
        [KizGo(EKizStateOuter.None_0, EKizStateOuter.SENDING)]
        SENT = 44,

        [KizGo(EKizStateOuter.SENDING, EKizStateOuter.SENT)]
        READY = 45,

        [KizGo(EKizStateOuter.SENT, EKizStateOuter.WAIT_RECEIVE)]
        CONDUCTED = 46,

        [KizGo(EKizStateOuter.WAIT_RECEIVE, EKizStateOuter.Completed)]
        DOCUMENT_CONDUCTED = 47,

        /// <summary>
        /// BarcodeReadySigma, B9USto4, B9USto4Await and B9USto4Await4 pass Начало, BarcodeReady and
        /// Отгружен in that order.
        /// </summary>
        [KizGo(EKizStateOuter.None_0, EKizStateOuter.Начало)]
        BarcodeReadySigma = 48,

        [KizGo(EKizStateOuter.Начало, EKizStateOuter.BarcodeReady)]
        B9USto4 = 49,

        [KizGo(EKizStateOuter.BarcodeReady, EKizStateOuter.Отгружен)]
        B9USto4Await = 50,

        [KizGo(EKizStateOuter.Отгружен, EKizStateOuter.Completed)]
        B9USto4Await4 = 51,

        [KizGo(EKizStateOuter.None_0, EKizStateOuter.Registered)]
        PostingSended = 52,

        [KizGo(EKizStateOuter.Registered, EKizStateOuter.Completed)]
        PostingConfirmed = 53,

        /// <summary>
        /// AgentAcceptanceSended through DirectInvoiceConfirmed pass Created, Rejected and
        /// RejectConfirmed in that order.
        /// </summary>
        [KizGo(EKizStateOuter.None_0, EKizStateOuter.Created)]
        AgentAcceptanceSended = 54,

        [KizGo(EKizStateOuter.Created, EKizStateOuter.Rejected)]
        AgentAcceptanceConfirmed = 55,

        [KizGo(EKizStateOuter.Rejected, EKizStateOuter.RejectConfirmed)]
        AcceptErrorResolved = 56,

        [KizGo(EKizStateOuter.RejectConfirmed, EKizStateOuter.Completed)]
        DirectInvoiceConfirmed = 57,

        [KizGo(EKizStateOuter.None_0, EKizStateOuter.LOAD_PACKINGS)]
        _106_LOAD_LP_INFO = 58,

        [KizGo(EKizStateOuter.None_0, EKizStateOuter.ReadyForImporting)]
        ToReadyForImporting = 59,

        [KizGo(EKizStateOuter.ReadyForImporting, EKizStateOuter.Completed)]
        ToImported = 60,

        /// <summary>
        /// _5_Запрос_информации_о_КИЗ and _6_Выдача_СИЗ both reach Состав_СИ_получен, which
        /// _27_GtinPackingInfoJob completes.
        /// </summary>
        [KizGo(EKizStateOuter.None_0, EKizStateOuter.Состав_СИ_получен)]
        _5_Запрос_информации_о_КИЗ = 61,

        [KizGo(EKizStateOuter.None_0, EKizStateOuter.Состав_СИ_получен)]
        _6_Выдача_СИЗ = 62,

        [KizGo(EKizStateOuter.Состав_СИ_получен, EKizStateOuter.Completed)]
        _27_GtinPackingInfoJob = 63,

        [KizGo(EKizStateOuter.None_0, EKizStateOuter.ReadyToUnpack)]
        SentUnpack = 64,

        [KizGo(EKizStateOuter.ReadyToUnpack, EKizStateOuter.Completed)]
        ReceivedUnpack = 65,

        /// <summary>
        /// Placed is reached only by PLACE. ReadyToAccept is reached by PLACE_ACCEPT or directly by
        /// USE_LP, and COMM_ACCEPT completes either path.
        /// </summary>
        [KizGo(EKizStateOuter.None_0, EKizStateOuter.Placed)]
        PLACE = 66,

        [KizGo(EKizStateOuter.Placed, EKizStateOuter.ReadyToAccept)]
        PLACE_ACCEPT = 67,

        [KizGo(EKizStateOuter.None_0, EKizStateOuter.ReadyToAccept)]
        USE_LP = 68,

        [KizGo(EKizStateOuter.ReadyToAccept, EKizStateOuter.Completed)]
        COMM_ACCEPT = 69,

        [KizGo(EKizStateOuter.None_0, EKizStateOuter.MovingConsignmentKizRegistered)]
        GoMovingLgotaCheckEvent = 70,

        [KizGo(EKizStateOuter.MovingConsignmentKizRegistered, EKizStateOuter.Completed)]
        GoMovingAcceptKiz = 71
    }
}
