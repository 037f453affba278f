namespace ralraRex.OnlineTerminal.SberQR.Entity
{
    /// <summary>
    /// Заказ на оплату по QR-коду, который показал покупатель (PayLoad - считанный код); сумма в
    /// копейках.
    /// </summary>
    public class OrderQR
    {
        public string MemberId { get; set; }
        public string QRId { get; set; }
        public int OrderSum { get; set; }
        public string OrderNumber { get; set; }
        public string TerminalId { get; set; }
        public string PayLoad { get; set; }
    }
}
