/*
 * On each execution, runs two refusal jobs in order, each on a newly built document:
 * GTINRefusalInvoiceExJob for a receiver-rejection document, then GTINRefusalInvoiceOutJob for a
 * sender-rejection document. Timing comes from GTINCancelLifeTimeManager.
 */
using System.Threading.Tasks;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.CancelProcesses
{
    public class GTINCancelTask : GTINTask
    {
        public GTINCancelTask()
            : base(null, new GTINCancelLifeTimeManager())
        {

        }

        protected override void OnExecute()
        {
            GTINAsync.Wait(Kz.Async, StartExecute, false);
        }

        private async Task StartExecute()
        {
            await Kz.Async.Run(() =>
                {
                    // Both Run calls sit in one delegate, so an exception from the first job skips
                    // the second.
                    new GTINRefusalInvoiceExJob(new KizDocument { DocumentType = EKizDocument.RegisterReceiverRejectionInvoices, CancelReason = "Отзыв поставщиком по причине: " }).Run();
                    new GTINRefusalInvoiceOutExJob(new KizDocument { DocumentType = EKizDocument.RegisterSenderRejectInvoices, CancelReason = "Отказ получателя по причине: " }).Run();
                }
            );
        }
    }
}
