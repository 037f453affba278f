/*
 * Looks up SGTINs in the registry through GTINMarkingApi and reshapes the reply as
 * mark_gtin_response. The first non-null entry gives sgtin_info; otherwise the first non-null
 * failed entry gives the error code and text.
 */
using System.Linq;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Commands;
using ralraRex.Kiz.Extensions.Structures;

namespace ralraRex.Kiz.Extensions.InfoProcesses
{
    /// <summary>
    /// Сведения о SGTIN из реестра ГИС "Маркировка" (выполняется сервисом eF).
    /// </summary>
    public class KizInfoSgtinRemoteCommand : RemoteCommand<mark_gtin_request, mark_gtin_response>
    {
        public override mark_gtin_response Execute(mark_gtin_request request)
        {
            var response = GTINMarkingApi.Post<mark_sgtin_response>("/reestr/sgtin/sgtins-by-list",
                new mark_sgtin_request { filter = new mark_sgtin_filter { sgtins = request.sgtins } });

            // Only the first entry is used even when several SGTINs were requested; a null
            // response counts as not found.
            var entry = response == null || response.entries == null ? null : response.entries.FirstOrDefault(x => x != null);
            if (entry == null)
            {
                var failed = response == null || response.failed_entries == null ? null : response.failed_entries.FirstOrDefault(x => x != null);
                // Without a failed entry error_code stays null, and a missing or blank description
                // is replaced by the not-found text.
                return new mark_gtin_response
                {
                    error_code = failed == null ? null : failed.error_code.ToString(),
                    error_desc = failed != null && !string.IsNullOrWhiteSpace(failed.error_desc) ? failed.error_desc : "КИЗ не найден в реестре"
                };
            }

            return new mark_gtin_response
            {
                sgtin_info = new mark_gtin_info
                {
                    sgtin = entry.sgtin,
                    gtin = entry.gtin,
                    batch = entry.batch,
                    expiration_date = entry.expiration_date,
                    status = entry.status
                }
            };
        }
    }
}
