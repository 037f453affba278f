namespace ralraRex.OnlineTerminal.SberQR
{
    /// <summary>
    /// Операция по заказу (PAY, REFUND, ...); сумма в копейках.
    /// </summary>
    public class OrderOperationParam
    {
        public string OperationId { get; set; }
        public string OperationTypeString { get; set; }
        public int OperationSum { get; set; }
        public string AuthCode { get; set; }
        public string RRN { get; set; }
    }
}
