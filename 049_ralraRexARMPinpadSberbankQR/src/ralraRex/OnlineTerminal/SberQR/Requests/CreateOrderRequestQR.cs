using ralraRex.OnlineTerminal.SberQR.Entity;

namespace ralraRex.OnlineTerminal.SberQR.Requests
{
    /// <summary>
    /// Оплата заказа по QR-коду, который показал покупатель.
    /// </summary>
    public class CreateOrderRequestQR : SberQRRequest<OrderQR>
    {
        public CreateOrderRequestQR(OrderQR data, string token, SberQRSettings settings)
            : base(data, token, settings)
        {
        }
    }
}
