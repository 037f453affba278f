// Stand-in for DualConnector.SAPacket, the packet class of the INPAS DualConnector COM library.
namespace DualConnector
{
    public class SAPacket : ISAPacket
    {
        public string Amount { get; set; }
        public string CurrencyCode { get; set; }
        public int OperationCode { get; set; }
        public int CardEntryMode { get; set; }
        public string TerminalDateTime { get; set; }
        public int TerminalTrxID { get; set; }
        public string TerminalID { get; set; }
        public string ReferenceNumber { get; set; }
        public string AuthorizationCode { get; set; }
        public int CommandMode2 { get; set; }
        public string PAN { get; set; }
        public int Status { get; set; }
        public string TextResponse { get; set; }
        public string ReceiptData { get; set; }
    }
}
