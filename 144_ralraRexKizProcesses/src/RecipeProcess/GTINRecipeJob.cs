/*
 * Sends a USE_LP cheque through GTINRestChequeTask, using GTINRecipeFactory, and then saves. It
 * then runs GTINRestAcceptTask with GTINKizLoadFactory for COMM_ACCEPT, handing it six mark
 * statuses, and saves again. A single save task is registered for errors. GetStartPosition lets a
 * document already in ReadyToAccept skip the cheque send.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.MarkingProcesses;
using ralraRex.Kiz.Processes.RetailProcess;

namespace ralraRex.Kiz.Processes.RecipeProcess
{
    public class GTINRecipeJob : GTINJob
    {
        public GTINRecipeJob(KizDocument doc)
            : base(doc)
        {
            // Отправка чека реализации
            this.AddMain(Kz.Task.Create<GTINRestChequeTask>(
                doc, EKizOperation.USE_LP, Kz.Task.Customize<GTINRecipeFactory>(doc, EKizGo.USE_LP)));

            this.AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            // Перемещение в розничный сектор
            this.AddMain(Kz.Task.Create<GTINRestAcceptTask>(
                doc, EKizOperation.COMM_ACCEPT, Kz.Task.Customize<GTINKizLoadFactory>(doc,
                new[]
                {
                    mark_sgtin_status_enum.FOR_COMMISSION,
                    mark_sgtin_status_enum.EMITTED,
                    mark_sgtin_status_enum.APPLIED,
                    mark_sgtin_status_enum.APPLIED_SHIPPED,
                    mark_sgtin_status_enum.OUT_OF_TURNOVER,
                    mark_sgtin_status_enum.INTRODUCED
                },
                EKizGo.COMM_ACCEPT)));

            this.AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            this.AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }

        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            switch (stateOuter)
            {
                // Counting the AddMain calls from zero, 2 is the acceptance task. Other states use
                // the base mapping.
                case EKizStateOuter.ReadyToAccept:
                    return 2;
                default:
                    return base.GetStartPosition(stateOuter);
            }
        }
    }
}
