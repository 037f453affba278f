/*
 * Forwards the request unchanged to the public SGTIN endpoint.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Commands;
using ralraRex.Kiz.Extensions.Structures;

namespace ralraRex.Kiz.Extensions.InfoProcesses
{
    /// <summary>
    /// Публичные сведения о SGTIN из ГИС "Маркировка" (выполняется сервисом eF).
    /// </summary>
    public class KizPublicInfoRemoteCommand : RemoteCommand<mark_public_sgtin_request, mark_public_sgtin_response>
    {
        public override mark_public_sgtin_response Execute(mark_public_sgtin_request request)
        {
            // A null reply becomes empty entries and failed_entries arrays, so callers can
            // enumerate both without null checks.
            return GTINMarkingApi.Post<mark_public_sgtin_response>("/reestr/sgtin/public/sgtins-by-list", request)
                   ?? new mark_public_sgtin_response { entries = new mark_public_sgtin[0], failed_entries = new string[0] };
        }
    }
}
