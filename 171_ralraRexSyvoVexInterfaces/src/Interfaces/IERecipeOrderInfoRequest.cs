/*
 * Asks for order details by the order's QR code string, alongside the shared request fields.
 */
namespace ralraRex.SyvoVex.Interfaces.Interfaces
{
    public interface IERecipeOrderInfoRequest :IERecipeBaseRequest
    {
        string OrderQrCode { get; set; }
    }
}
