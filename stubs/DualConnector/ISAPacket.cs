// Stand-in for DualConnector.ISAPacket, the request/answer packet of the INPAS DualConnector COM
// library. Only the fields the MKB pinpad part (048) sets and reads.
namespace DualConnector
{
    public interface ISAPacket
    {
        string Amount { get; set; }
        string CurrencyCode { get; set; }
        int OperationCode { get; set; }
        int CardEntryMode { get; set; }
        string TerminalDateTime { get; set; }
        int TerminalTrxID { get; set; }
        string TerminalID { get; set; }
        string ReferenceNumber { get; set; }
        string AuthorizationCode { get; set; }
        int CommandMode2 { get; set; }
        string PAN { get; set; }

        /// <summary>Статус операции: 1 - одобрено.</summary>
        int Status { get; set; }
        string TextResponse { get; set; }
        string ReceiptData { get; set; }
    }
}
