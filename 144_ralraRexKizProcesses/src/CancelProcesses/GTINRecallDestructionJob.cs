/*
 * Sends the recall-or-destruction operation with GTINRecallDestructionFactory from the Ф1_OLD step
 * and saves, then accepts the stock move with GTINMovingKizLoadFactory from Ф1_NEW and saves
 * again. On error, the document is saved.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;
using ralraRex.Kiz.Processes.MovingProcess;

namespace ralraRex.Kiz.Processes.CancelProcesses
{

    public class GTINRecallDestructionJob : GTINJob
    {
        public GTINRecallDestructionJob(KizDocument doc)
            : base(doc)
        {
            this.AddMain(GTINTaskExtensions.Create<GTINRestSendTask>(Kz.Task, doc, EKizOperation.RecallOrDestructionOfMarkedGoods, GTINTaskExtensions.Customize<GTINRecallDestructionFactory>(Kz.Task, doc, EKizGo.Ф1_OLD)));
            this.AddMain(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc));
            this.AddMain(GTINTaskExtensions.Create<GTINRestAcceptTask>(Kz.Task, doc, EKizOperation.RegisterMoveMarkedStock, GTINTaskExtensions.Customize<GTINMovingKizLoadFactory>(Kz.Task, doc, EKizGo.Ф1_NEW)));
            this.AddMain(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc));
            this.AddError(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc));
        }

        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            // A document already at AT_SERVER_CREATE gets position 2 instead of the base value.
            // Counted from zero in the AddMain order, this skips the recall send and its save.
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
