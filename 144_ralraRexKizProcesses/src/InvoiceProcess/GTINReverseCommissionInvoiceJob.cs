/*
 * Runs an agent acceptance in four stages, each a task followed by a save. The stages are a send
 * to the sent state, a send to the confirmed state, a load of item statuses with an empty status
 * filter, and a match against a direct invoice notification. The error path saves, looks for an
 * invoice error notification, then saves again.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.InvoiceOutProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;
namespace ralraRex.Kiz.Processes.InvoiceProcess
{
    public class GTINReverseCommissionInvoiceJob : GTINJob
    {
        public GTINReverseCommissionInvoiceJob(KizDocument doc)
            : base(doc)
        {
            AddMain(GTINTaskExtensions.Create<GTINRestSend2StepsTask>(Kz.Task, doc, EKizOperation.AgentAcceptance, Kz.Task.Customize<GTINReverseCommissionInvoiceFactory>(doc, EKizGo.AgentAcceptanceSended)));
            AddMain(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc));

            AddMain(GTINTaskExtensions.Create<GTINRestSend2StepsTask>(Kz.Task, doc, EKizOperation.AgentAcceptance, Kz.Task.Customize<GTINReverseCommissionInvoiceFactory>(doc, EKizGo.AgentAcceptanceConfirmed)));

            AddMain(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc));

            AddMain(GTINTaskExtensions.Create<GTINRestAcceptTask>(Kz.Task, doc, EKizOperation.Load, Kz.Task.Customize<GTINKizLoadFactory>(doc, new Extensions.Structures.mark_sgtin_status_enum[] { }, EKizGo.AcceptErrorResolved)));
            AddMain(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc));

            AddMain(GTINTaskExtensions.Create<GTINRestAcceptTask>(Kz.Task, doc, EKizOperation.DirectInvoice, Kz.Task.Customize<GTINDirectInvoiceOutNotificationFactory>(doc, EKizOperation.DirectInvoice, EKizGo.DirectInvoiceConfirmed)));
            AddMain(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc));


            AddError(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc));
            AddError(GTINTaskExtensions.Create<GTINRestAcceptTask>(Kz.Task, doc, EKizOperation.InvoiceError, Kz.Task.Customize<GTINInvoiceOutErrorNotificationFactory>(doc, EKizOperation.InvoiceError, EKizGo.DirectInvoiceConfirmed)));
            AddError(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc));
        }

        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            // Counting AddMain calls from zero, each value is the start of a stage. Created
            // resumes at the confirming send (2), Rejected at the load (4), and RejectConfirmed at
            // the direct invoice notification (6).
            switch (stateOuter)
            {
                case EKizStateOuter.Created:
                    return 2;
                case EKizStateOuter.Rejected:
                    return 4;
                case EKizStateOuter.RejectConfirmed:
                    return 6;
                default:
                    return base.GetStartPosition(stateOuter);
            }
        }
    }
}
