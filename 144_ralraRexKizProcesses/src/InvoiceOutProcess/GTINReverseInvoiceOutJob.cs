/*
 * Builds the step chain for a reverse-recorded shipment to a legal entity: a KIZ status load, a
 * fetch of the approved invoice status, and two two-step ReceiveApprovedReverse sends, each
 * followed by a GTINRepoSaveTask. The error chain saves, loads error notifications through
 * GTINInvoiceOutErrorNotificationFactory, and saves again. GetStartPosition lets a document
 * already in a later state resume partway through the main chain.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.InvoiceOutProcess
{
    /// <summary>
    /// Задача отгрузки контрагентам с обратной записью для юр лиц
    /// </summary>
    public class GTINReverseInvoiceOutJob : GTINJob
    {
        /// <summary>
        /// Конструктор задачи отгрузки контрагенту
        /// </summary>
        /// <param name="doc">Данные документа</param>
        public GTINReverseInvoiceOutJob(KizDocument doc) : base(doc)
        {
            AddMain(Kz.Task.Create
            <
                GTINRestAcceptTask> (doc, EKizOperation.GetSgtinAcceptKizStatus,
                Kz.Task.Customize<GTINKizLoadFactory>(doc, new[]
                    {
                        mark_sgtin_status_enum.ReceivedByRecipientWaitPackingNotification,
                        mark_sgtin_status_enum.CancelledPrint,
                        mark_sgtin_status_enum.OnMarking
                    },
                    EKizGo.RepeatSgtinAcceptKizStatus)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.GetInvoiceApprovedDocumentStatus2,
                Kz.Task.Customize<GTINReverseInvoiceOutNotificationFactory>(doc, EKizOperation.GetInvoiceApprovedDocumentStatus2,
                    EKizGo.MakeAggregationHierarchy)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            // This send and the next one use the same operation and factory type. Only the EKizGo
            // value passed to Customize tells the received-by-recipient step apart from the
            // wait-packing-notification step.
            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.ReceiveApprovedReverse,
                Kz.Task.Customize<GTINReverseInvoiceOutFactory>(doc, EKizGo.ReverseReceivedByRecipient)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.ReceiveApprovedReverse,
                Kz.Task.Customize<GTINReverseInvoiceOutFactory>(doc, EKizGo.ReverseWaitPackingNotificationReceived)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddError(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.SendReportOutInfoControlResult,
                Kz.Task.Customize<GTINInvoiceOutErrorNotificationFactory>(doc, EKizOperation.SendReportOutInfoControlResult,
                    EKizGo.ReverseWaitPackingNotificationReceived)));
            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }

        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            // Counting the AddMain calls from zero, every REST task sits at an even index with its
            // save right after it. So 2 resumes at the approved invoice status fetch, 4 at the
            // first reverse send and 6 at the second; other states fall back to the base position.
            switch (stateOuter)
            {
                case EKizStateOuter.ReceivedByRecipientWaitPackingNotification:
                    return 2;
                case EKizStateOuter.InCirculation:
                    return 4;
                case EKizStateOuter.OnMarking:
                    return 6;
                default:
                    return base.GetStartPosition(stateOuter);
            }
        }
    }
}
