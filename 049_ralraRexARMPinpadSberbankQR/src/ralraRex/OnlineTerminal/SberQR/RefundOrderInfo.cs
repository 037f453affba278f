namespace ralraRex.OnlineTerminal.SberQR
{
    /// <summary>
    /// Возврат по оплаченному заказу; сумма возврата в копейках.
    /// </summary>
    public class RefundOrderInfo : OrderInfo
    {
        public string QRId { get; set; }
        public string OperationId { get; set; }
        public string AuthCode { get; set; }
        public int CancelOperationSum { get; set; }
    }
}
