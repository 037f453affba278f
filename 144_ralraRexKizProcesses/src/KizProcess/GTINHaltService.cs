/*
 * Runs a halt step on a marking document inside GTINAsync.Run. It moves the first item to the
 * factory's target state and keeps only the halts that GTINHaltLoader.IsStop accepts. Any
 * exception is written onto the document as a load error with the factory's current state. The
 * document is returned on both paths.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Caches;
using ralraRex.Kiz.Extensions.Markings;
using KizDocument = ralraRex.Kiz.Extensions.Markings.KizDocument;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.KizProcess
{
    public class GTINHaltService : GTINService
    {
        public override async Task<KizDocument> Execute(KizDocument kizDocument, IGTINFactory gtinFactory)
        {
            return await GTINAsync.Run(Kz.Async, () =>
            {
                try
                {
                    var items = kizDocument.Items;
                    // Only the first item changes state; with no items, no state is touched.
                    if (items.Length > 0) items[0].StateOuter = gtinFactory.TargetState;
                    kizDocument.Halts = kizDocument.Halts.Where(GTINHaltLoader.IsStop).ToArray();
                    return kizDocument;
                }
                catch (Exception e)
                {
                    kizDocument.WriteError(EKizError.LoadDocumentDataError, GTINGuard.Error(Kz.Guard, e), gtinFactory.CurrentState);
                    return kizDocument;
                }
            });
        }
    }
}
