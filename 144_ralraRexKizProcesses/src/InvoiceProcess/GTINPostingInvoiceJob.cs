/*
 * Runs a posting as two send steps, first to the sent state and then to the confirmed state, with
 * a save after each; the error path only saves.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;
namespace ralraRex.Kiz.Processes.InvoiceProcess
{
    public class GTINPostingInvoiceJob : GTINJob
    {
        public GTINPostingInvoiceJob(KizDocument doc)
            : base(doc)
        {
            //Прием
            AddMain(GTINTaskExtensions.Create<GTINRestSend2StepsTask>(Kz.Task, doc, EKizOperation.Posting, Kz.Task.Customize<GTINPostingInvoiceFactory>(doc, EKizGo.PostingSended)));
            AddMain(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc));

            AddMain(GTINTaskExtensions.Create<GTINRestSend2StepsTask>(Kz.Task, doc, EKizOperation.Posting, Kz.Task.Customize<GTINPostingInvoiceFactory>(doc, EKizGo.PostingConfirmed)));
            AddMain(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc));

            AddError(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc));
        }

        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            // Counting AddMain calls from zero, 2 is the second send, so a document that is
            // already Registered skips the first send and its save.
            switch (stateOuter)
            {
                case EKizStateOuter.Registered:
                    return 2;
                default:
                    return base.GetStartPosition(stateOuter);
            }
        }
    }
}
