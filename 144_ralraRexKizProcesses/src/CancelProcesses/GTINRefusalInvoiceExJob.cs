/*
 * Accepts a sender rejection of the document through GTINRefusalInvoiceNotificationFactory, then
 * runs the cancel repo task on it. No error step is added.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.CancelProcesses
{
    public class GTINRefusalInvoiceExJob : GTINJob
    {
        /// <summary>
        /// GTINCancelTask passes a RegisterReceiverRejectionInvoices document here, while the
        /// accept step uses the RegisterSenderRejectInvoices operation.
        /// </summary>
        public GTINRefusalInvoiceExJob(KizDocument doc)
            : base(doc)
        {
            //Даем согласие на отзыв
            this.AddMain(GTINTaskExtensions.Create<GTINRestAcceptTask>(Kz.Task, doc, EKizOperation.RegisterSenderRejectInvoices, GTINTaskExtensions.Customize<GTINRefusalInvoiceNotificationFactory>(Kz.Task, doc, EKizOperation.RegisterSenderRejectInvoices, EKizGo.Ф2_NEW)));//Ф2 => Ф3 
            //Помечаем документ закрытым
            this.AddMain(Processes.MarkingProcesses.GTINTaskExtensions.Create<GTINRepoCancelTask>(Kz.Task, doc));
        }
    }
}
