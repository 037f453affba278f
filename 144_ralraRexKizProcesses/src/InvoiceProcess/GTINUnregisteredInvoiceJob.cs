/*
 * Sets up the unregistered-invoice receipt: the main list sends the receive order, saves, loads
 * status changes for items reported, and saves again. The error list only saves. A document whose
 * outer state shows statuses are being loaded resumes at the status load.
 */
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.InvoiceProcess
{
    public class GTINUnregisteredInvoiceJob : GTINJob
    {
        public GTINUnregisteredInvoiceJob(KizDocument doc)
            : base(doc)
        {
            AddMain(Kz.Task.Create<GTINRestSendTask>(doc, EKizOperation.receive_unregistered_order,
                Kz.Task.Customize<GTINUnregisteredInvoiceFactory>(doc, EKizGo._export)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.lk_receive_status_change, Kz.Task.Customize<GTINKizLoadFactory>(
                doc, mark_sgtin_status_enum.reported, EKizGo.SaleForVIP)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }

        /// <summary>
        /// Counted from zero, position 2 is the status-load task, skipping the send and its save.
        /// </summary>
        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            switch (stateOuter)
            {
                case EKizStateOuter.wr_42Statuses: return 2;
            }
            return base.GetStartPosition(stateOuter);
        }
    }
}
