using System.Collections.Generic;

namespace ralraRex.OnlineTerminal.SberQR
{
    /// <summary>
    /// Состояние заказа (CREATED, PAID, ...), его QR-код и проведённые по нему операции.
    /// </summary>
    public class OrderStatus : OrderInfo
    {
        public OrderStatus()
        {
            OrderOperationParams = new List<OrderOperationParam>();
        }

        public string OrderState { get; set; }
        public string QR { get; set; }
        public List<OrderOperationParam> OrderOperationParams { get; set; }
    }
}
