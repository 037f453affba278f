/*
 * Chains the steps of a move for one document. First comes a PLACE send built by
 * GTINMovingFactory, then a save. Next comes a PLACE_ACCEPT send from the same factory, then
 * another save. After that, GTINRestAcceptTask with GTINMovingKizLoadFactory checks items one by
 * one, followed by a final save. The error list holds a single save task. GetStartPosition lets a
 * document whose outer state shows earlier steps are done start further along.
 */
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.MovingProcess
{
    public class GTINMovingJob : GTINJob
    {
        public GTINMovingJob(KizDocument doc)
            : base(doc)
        {
            // Отправка чека выбытия
            this.AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(
                doc, EKizOperation.PLACE, Kz.Task.Customize<GTINMovingFactory>(doc, EKizGo.PLACE)));
            // Сохранение КИЗов
            this.AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            // Отправка чека приема
            this.AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(
                doc, EKizOperation.PLACE, Kz.Task.Customize<GTINMovingFactory>(doc, EKizGo.PLACE_ACCEPT)));
            // Сохранение КИЗов
            this.AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            // Приемка
            this.AddMain(Kz.Task.Create<GTINRestAcceptTask>(
                doc, EKizOperation.COMM_ACCEPT, Kz.Task.Customize<GTINMovingKizLoadFactory>(doc, EKizGo.COMM_ACCEPT)));

            this.AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            this.AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }

        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            switch (stateOuter)
            {
                // Counting the AddMain calls from zero, 2 is the PLACE_ACCEPT send and 4 is the
                // acceptance step. Any other state falls back to the base mapping.
                case EKizStateOuter.Placed:
                    return 2;
                case EKizStateOuter.ReadyToAccept:
                    return 4;
                default:
                    return base.GetStartPosition(stateOuter);
            }
        }
    }
}
