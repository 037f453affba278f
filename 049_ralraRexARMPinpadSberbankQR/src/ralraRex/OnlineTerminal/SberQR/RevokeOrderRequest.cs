/*
 * Request type with an OrderInfo payload. It passes data, token and settings unchanged to
 * SberQRRequest and adds nothing.
 */
namespace ralraRex.OnlineTerminal.SberQR
{
    /// <summary>
    /// Отзыв неоплаченного заказа.
    /// </summary>
    public class RevokeOrderRequest : SberQRRequest<OrderInfo>
    {
        public RevokeOrderRequest(OrderInfo data, string token, SberQRSettings settings)
            : base(data, token, settings)
        {
        }
    }
}
