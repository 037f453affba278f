/*
 * Sets up the outgoing direct-invoice process as ordered task lists: the main list sends the
 * shipment twice through differently customised factories, then loads the item statuses and waits
 * for the acceptance notification, with a save after every step. The error list saves, sends a
 * refusal notification and saves again. GetStartPosition lets a resumed document skip the steps
 * its outer state shows are already done.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.InvoiceOutProcess
{
    public class GTINDirectInvoiceOutJob : GTINJob
    {
        public GTINDirectInvoiceOutJob(KizDocument doc)
            : base(doc)
        {
            // The two send steps use the same factory and operation and differ only in the EKizGo
            // value passed to Customize.
            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.send_shipment,
                Kz.Task.Customize<GTINDirectInvoiceOutFactory>(doc, EKizGo.TradeParticipan)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.send_shipment,
                Kz.Task.Customize<GTINDirectInvoiceOutFactory>(doc, EKizGo.SKK)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            // Accepts status changes while the items are in any of the three listed SGTIN
            // statuses.
            AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.lk_receive_status_change, Kz.Task.Customize<GTINKizLoadFactory>(
                doc, new[] { mark_sgtin_status_enum.sending, mark_sgtin_status_enum.sent, mark_sgtin_status_enum.reported }, EKizGo.SaleStatuses)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.internal_document_acceptation, Kz.Task.Customize<GTINDirectInvoiceOutNotificationFactory>(
                doc, EKizOperation.internal_document_acceptation, EKizGo.SaleForVIP
                )));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            // Error tasks run as a separate chain; they start and end with a save around the
            // refusal notification.
            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddError(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.internal_document_refusal, Kz.Task.Customize<GTINInvoiceOutErrorNotificationFactory>(
               doc, EKizOperation.internal_document_refusal, EKizGo.SaleForVIP)));
            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }

        /// <summary>
        /// The returned numbers are positions in the main list. Counted from zero, they land on the
        /// second send, the status load and the acceptance step, each placed just after a save.
        /// Adding or removing a main task shifts these positions.
        /// </summary>
        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            switch (stateOuter)
            {
                case EKizStateOuter.wr_37Sent: return 2;
                case EKizStateOuter.wr_23Sent: return 4;
                case EKizStateOuter.wr_42Statuses: return 6;
            }
            return base.GetStartPosition(stateOuter);
        }
    }
}
