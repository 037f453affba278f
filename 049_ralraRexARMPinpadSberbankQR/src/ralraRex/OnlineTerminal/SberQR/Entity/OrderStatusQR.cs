namespace ralraRex.OnlineTerminal.SberQR.Entity
{
    /// <summary>
    /// Ответ на заказ по QR-коду покупателя.
    /// </summary>
    public class OrderStatusQR
    {
        public string OrderId { get; set; }
        public string OrderNumber { get; set; }
        public string OrderState { get; set; }
    }
}
