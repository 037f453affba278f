namespace ralraRex.OnlineTerminal.SberQR
{
    /// <summary>
    /// Результат возврата (OrderStatus = REFUNDED при успехе); сумма в копейках.
    /// </summary>
    public class RefundOrderStatus : OrderInfo
    {
        public string OrderStatus { get; set; }
        public string OperationId { get; set; }
        public int OperationSum { get; set; }
        public string AuthCode { get; set; }
        public string RRN { get; set; }
    }
}
