// Stand-in for ARCCOMLib.SAPacketObj, the request/answer packet of the Ingenico (Arcus) terminal's
// COM library. Only the fields the pinpad part (047) sets and reads.
namespace ARCCOMLib
{
    public class SAPacketObj
    {
        public int OperationCode { get; set; }
        public string Amount { get; set; }
        public string CurrencyCode { get; set; }
        public string AuthorizationCode { get; set; }
        public string PAN { get; set; }

        /// <summary>Код ответа хоста ("000" - одобрено); пусто, если ответа не было.</summary>
        public string ResponseCodeHost { get; set; }
        public string TextResponse { get; set; }
        public string Slip { get; set; }
    }
}
