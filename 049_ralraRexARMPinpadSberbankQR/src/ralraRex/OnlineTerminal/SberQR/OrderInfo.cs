namespace ralraRex.OnlineTerminal.SberQR
{
    /// <summary>
    /// Заказ по его идентификатору в сервисе.
    /// </summary>
    public class OrderInfo
    {
        public string OrderId { get; set; }
    }
}
