/*
 * Request type with an Order payload. It passes data, token and settings straight to SberQRRequest
 * and adds nothing.
 */
namespace ralraRex.OnlineTerminal.SberQR
{
    /// <summary>
    /// Создание заказа (выдача QR-кода).
    /// </summary>
    public class CreateOrderRequest : SberQRRequest<Order>
    {
        public CreateOrderRequest(Order data, string token, SberQRSettings settings)
            : base(data, token, settings)
        {
        }
    }
}
