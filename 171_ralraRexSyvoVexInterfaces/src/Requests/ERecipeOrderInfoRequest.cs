/*
 * Order-info request: the base request fields plus the order's QR code string, unvalidated and
 * null by default.
 */
using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.SyvoVex.Interfaces.Requests
{
    public class ERecipeOrderInfoRequest : ERecipeBaseRequest, IERecipeOrderInfoRequest
    {
        private string orderQrCode;
        public string OrderQrCode
        {
            get { return orderQrCode; }
            set { orderQrCode = value; }
        }
    }
}
