/*
 * Request type with an OrderInfo payload. It passes data, token and settings unchanged to
 * SberQRRequest and adds no members.
 */
namespace ralraRex.OnlineTerminal.SberQR
{
    /// <summary>
    /// Запрос состояния заказа.
    /// </summary>
    public class CheckOrderStatusRequest : SberQRRequest<OrderInfo>
    {
        public CheckOrderStatusRequest(OrderInfo data, string token, SberQRSettings settings)
            : base(data, token, settings)
        {
        }
    }
}
