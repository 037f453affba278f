/*
 * Accepts a receiver rejection of the document through GTINRefusalInvoiceOutNotificationFactory,
 * then runs the cancel repo task on it. No error step is added.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.CancelProcesses
{
    public class GTINRefusalInvoiceOutExJob : GTINJob
    {
        /// <summary>
        /// GTINCancelTask passes a RegisterSenderRejectInvoices document here, while the accept
        /// step uses the RegisterReceiverRejectionInvoices operation.
        /// </summary>
        public GTINRefusalInvoiceOutExJob(KizDocument doc)
            : base(doc)
        {
            //Даем согласие на отзыв
            this.AddMain(GTINTaskExtensions.Create<GTINRestAcceptTask>(Kz.Task, doc, EKizOperation.RegisterReceiverRejectionInvoices, GTINTaskExtensions.Customize<GTINRefusalInvoiceOutNotificationFactory>(Kz.Task, doc, EKizOperation.RegisterReceiverRejectionInvoices, EKizGo.Ф2_NEW)));//Ф2 => Ф3 
            //Помечаем документ закрытым
            this.AddMain(Processes.MarkingProcesses.GTINTaskExtensions.Create<GTINRepoCancelTask>(Kz.Task, doc));
        }
    }
}
