/*
 * Each document kind carries an explicit number, so inserting or reordering members leaves
 * existing numbers unchanged; the highest in use is 38.
 */
namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Вид учетного документа, по которому идет обмен с ГИС "Маркировка"; по нему выбирается задание обработки.
    /// </summary>
    public enum EKizDocument
    {
        /// <summary>
        /// Zero is the value of an unset EKizDocument.
        /// </summary>
        None = 0,
        Invoice = 1,
        ReverseInvoice = 2,
        Unregistered = 3,
        InvoiceIncomingRefusal = 4,
        InvoiceOut = 5,
        ReverseInvoiceOut = 6,
        UnregisteredOut = 7,
        InvoiceOutRefusal = 8,
        ShiftInvoice = 9,
        ShiftInvoiceRefusal = 10,
        ShiftInvoiceLgota = 11,
        Recipe = 12,
        Retail = 13,
        DestructionTicketSend = 14,
        DestructionTicket = 15,
        DestructionTicketCancellation = 16,
        ForceWithdrawal = 17,
        ForceWithdrawalWithoutKkt = 18,
        ForceEnter = 19,
        InvoiceEGAIS = 20,
        PackingList = 21,
        PackingListUnpacking = 22,
        ActReturn = 23,
        HaltProductInformation = 24,
        Halt = 25,
        InvoiceCommission = 26,
        ReverseInvoiceCommission = 27,
        InvoiceOutCommission = 28,
        ReverseInvoiceOutCommission = 29,
        InvoiceLgota = 30,
        InvoiceOutLgota = 31,
        PostingInvoice = 32,
        PlaningInvoiceOut = 33,
        QueryKizInRegister = 34,
        LpInCirculationInformation = 35,
        RegisterReceiverRejectionInvoices = 36,
        RegisterSenderRejectInvoices = 37,
        Reamark = 38
    }
}
