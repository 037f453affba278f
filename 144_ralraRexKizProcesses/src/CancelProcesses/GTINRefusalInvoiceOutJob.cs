/*
 * Sends the sender's refusal of an invoice in two rounds with GTINRestSend2StepsTask and
 * GTINRefusalInvoiceOutFactory, first from Ф1_OLD and then from Ф1_NEW, saving the document after
 * each round. On error, the document is saved.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.CancelProcesses
{
    public class GTINRefusalInvoiceOutJob : GTINJob
    {
        public GTINRefusalInvoiceOutJob(KizDocument doc)
            : base(doc)
        {
            this.AddMain(GTINTaskExtensions.Create<GTINRestSend2StepsTask>(Kz.Task, doc, EKizOperation.RegisterSenderRejectInvoices, GTINTaskExtensions.Customize<GTINRefusalInvoiceOutFactory>(Kz.Task, doc, EKizGo.Ф1_OLD)));
            this.AddMain(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc));
            this.AddMain(GTINTaskExtensions.Create<GTINRestSend2StepsTask>(Kz.Task, doc, EKizOperation.RegisterSenderRejectInvoices, GTINTaskExtensions.Customize<GTINRefusalInvoiceOutFactory>(Kz.Task, doc, EKizGo.Ф1_NEW)));
            this.AddMain(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc));
            this.AddError(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc));
        }

        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            // A document already at AT_SERVER_CREATE starts at position 2. Counted from zero in
            // the AddMain order, that skips the Ф1_OLD send and its save.
            switch (stateOuter)
            {
                case EKizStateOuter.AT_SERVER_CREATE:
                    return 2;
                default:
                    return base.GetStartPosition(stateOuter);
            }
        }
    }
}
