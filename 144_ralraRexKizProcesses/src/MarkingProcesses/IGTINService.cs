/*
 * Contract for an asynchronous step that takes a KizDocument and a GTIN factory and yields a
 * KizDocument.
 */
using ralraRex.Kiz.Extensions.Markings;
using System.Threading.Tasks;

namespace ralraRex.Kiz.Processes.MarkingProcesses {
    public interface IGTINService {
        Task<KizDocument> Execute(KizDocument kizDocument, IGTINFactory gtinFactory);
    }
}
