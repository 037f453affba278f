/*
 * Request type with a RefundOrderInfo payload. It passes data, token and settings unchanged to
 * SberQRRequest and adds no members.
 */
namespace ralraRex.OnlineTerminal.SberQR
{
    /// <summary>
    /// Возврат по заказу.
    /// </summary>
    public class RefundOrderRequest : SberQRRequest<RefundOrderInfo>
    {
        public RefundOrderRequest(RefundOrderInfo data, string token, SberQRSettings settings)
            : base(data, token, settings)
        {
        }
    }
}
