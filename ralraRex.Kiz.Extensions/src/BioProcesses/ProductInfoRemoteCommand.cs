using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Commands;
using ralraRex.Kiz.Extensions.Structures;

namespace ralraRex.Kiz.Extensions.BioProcesses
{
    /// <summary>
    /// Сведения о товаре по GTIN (товарная группа) из ГИС "Маркировка" (выполняется сервисом eF).
    /// </summary>
    public class ProductInfoRemoteCommand : RemoteCommand<mt_gtin_request, mt_gtin_response>
    {
        public override mt_gtin_response Execute(mt_gtin_request request)
        {
            return GTINMarkingApi.Post<mt_gtin_response>("/product/info", request)
                   ?? new mt_gtin_response { results = new mt_gtin_info[0] };
        }
    }
}
