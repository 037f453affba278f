namespace ralraRex.OnlineTerminal.SberQR
{
    /// <summary>
    /// Позиция заказа; сумма в копейках.
    /// </summary>
    public class OrderItem
    {
        public string Name { get; set; }
        public int Quantity { get; set; }
        public string Description { get; set; }
        public int Sum { get; set; }
    }
}
