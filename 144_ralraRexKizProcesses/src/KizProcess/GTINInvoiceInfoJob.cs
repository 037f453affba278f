/*
 * Builds the invoice-info job as an ordered chain of main tasks. The chain loads the move-order
 * notification towards ReadyForImporting, then runs the invoice-info repository step and a save.
 * It then queries the marking codes towards Imported, then runs the extended repository step and a
 * second save. A single save task is registered for the error path.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;
using KizDocument = ralraRex.Kiz.Extensions.Markings.KizDocument;

namespace ralraRex.Kiz.Processes.KizProcess
{
    public class GTINInvoiceInfoJob : GTINJob
    {
        public GTINInvoiceInfoJob(KizDocument doc)
            : base(doc)
        {
            AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.MoveOrderNotification,
                Kz.Task.Customize<GTINInvoiceInfoFactory>(doc, EKizOperation.MoveOrderNotification, EKizGo.ToReadyForImporting)));
            AddMain(Kz.Task.Create<GTINRepoInvoiceInfoTask>(doc));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.QueryKizInfo,
                Kz.Task.Customize<GTINInvoiceInfoKizLoadFactory>(doc, EKizGo.ToImported)));
            AddMain(Kz.Task.Create<GTINRepoInvoiceInfoExTask>(doc));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }

        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            // A document already at ReadyForImporting starts at position 3 of the main chain;
            // every other state uses the base rule.
            switch (stateOuter)
            {
                case EKizStateOuter.ReadyForImporting:
                    return 3;
            }
            return base.GetStartPosition(stateOuter);
        }
    }
}
