/*
 * Service that skips the remote step. Every item whose StateOuter equals the factory's
 * CurrentState is moved to TargetState and gets the note "Step skipped". The same document
 * instance is returned.
 */
namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    using System.Linq;
    using System.Threading.Tasks;
    using ralraRex.Kiz.Extensions.Bases;
    using ralraRex.Kiz.Extensions.Markings;

    public class GTINDummyService : GTINService
    {
        #region Execute

        public override async Task<KizDocument> Execute(KizDocument kizDocument, IGTINFactory gtinFactory)
        {
            var items =
                from i in kizDocument.Items where i.StateOuter == gtinFactory.CurrentState select i;
            foreach (var i in items)
            {
                i.StateOuter = gtinFactory.TargetState;
                i.ERROR_OUTER_NOTE = "Шаг пропущен";
            }

            // An empty task is awaited so the method stays asynchronous. The items have already
            // been changed in place by then.
            await Task.Factory.StartNew(() => { });

            return kizDocument;
        }

        #endregion
    }
}
