/*
 * Contract for an asynchronous import from a named file. It takes a plan parameter, an organizer
 * id and type, a busy form and a cancellation token, and yields a string.
 */
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.Interfaces;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ralraRex.Dictionary.Client.ImportMarketContractExcel.Interfaces
{
    public interface IMarketContractImporter
    {
        Task<string> ImportAsync(
            string fileName,
            PlanParameter planParam,
            long idOrganizer,
            OrganizerType organizerType,
            IBusyForm busyForm,
            CancellationToken token);
    }
}
