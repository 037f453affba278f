/*
 * Withdraws a document's items in one step: a single send through GTINWithdrawalFactory customized
 * with EKizGo.KizBase, then a save. The error chain also saves. GTINJob decides the start
 * position.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.CancelProcesses
{
    public class GTINWithdrawalJob : GTINJob
    {
        public GTINWithdrawalJob(KizDocument doc) : base(doc)
        {
            AddMain(Kz.Task.Create<GTINRestSendTask>(doc, EKizOperation.ImplementDocAggregationWithdrawalPrDocResult,
                    Kz.Task.Customize<GTINWithdrawalFactory>(doc, EKizGo.KizBase)));

            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }
    }
}
