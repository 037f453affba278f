/*
 * Fetches one SSCC record from the registry and wraps it in mark_sscc_response, or returns an
 * error text instead.
 */
using System.Linq;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Commands;
using ralraRex.Kiz.Extensions.Structures;

namespace ralraRex.Kiz.Extensions.InfoProcesses
{
    /// <summary>
    /// Сведения о коробе (SSCC) из реестра ГИС "Маркировка" (выполняется сервисом eF).
    /// </summary>
    public class KizInfoSsccRemoteCommand : RemoteCommand<mark_sscc_request, mark_sscc_response>
    {
        public override mark_sscc_response Execute(mark_sscc_request request)
        {
            // Only the first SSCC of the request is used. A null list or a blank first code
            // returns an error without calling the registry.
            var sscc = request.ssccs == null ? null : request.ssccs.FirstOrDefault();
            if (string.IsNullOrWhiteSpace(sscc))
                return new mark_sscc_response { error_desc = "Не указан код короба" };

            // The code is escaped before it becomes part of the path.
            var info = GTINMarkingApi.Get<mark_sscc_info>("/reestr/sscc/" + System.Uri.EscapeDataString(sscc));
            return info == null
                ? new mark_sscc_response { error_desc = "Короб не найден в реестре" }
                : new mark_sscc_response { sscc_info = info };
        }
    }
}
