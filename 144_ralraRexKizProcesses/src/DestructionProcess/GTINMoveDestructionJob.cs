/*
 * Assembles the move-destruction job in the same order as the destruction job. It sends via
 * GTINMoveDestructionFactory under MarkMovDest, saves, accepts by loading codes in MAKET or
 * REVERT_DESTRUCTION status and saves again, with a save on the error path.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;
using ralraRex.Kiz.Extensions.Structures;

namespace ralraRex.Kiz.Processes.DestructionProcess
{
    public class GTINMoveDestructionJob : GTINJob
    {
        public GTINMoveDestructionJob(KizDocument doc) : base(doc)
        {
            AddMain(GTINTaskExtensions.Create<GTINRestSendTask>(Kz.Task, doc, EKizOperation.MarkMovDest,
                GTINTaskExtensions.Customize<GTINMoveDestructionFactory>(Kz.Task, doc, EKizGo.MovDestToNotVerify))); //SendMovDesr
            AddMain(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc)); // SaveDocument

            // The accept step reuses GTINKizLoadFactory, with the status filter passed as its
            // customization argument.
            AddMain(GTINTaskExtensions.Create<GTINRestAcceptTask>(Kz.Task, doc, EKizOperation.MarkMasterLoadFTNoActive,
                GTINTaskExtensions.Customize<GTINKizLoadFactory>(Kz.Task, doc,
                    new mark_sgtin_status_enum[] { mark_sgtin_status_enum.MAKET, mark_sgtin_status_enum.REVERT_DESTRUCTION },
                    EKizGo.GetCodesLoad))); // WaitSendSgtins BeAccepted
            AddMain(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc)); // SaveDocument

            AddError(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc)); // SaveDocument
        }

        /// <summary>
        /// Starts a document in MarkDestructionReceived at position 2, the same fixed index as the
        /// destruction job, so it has to match the AddMain order above.
        /// </summary>
        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            switch (stateOuter)
            {
                case EKizStateOuter.MarkDestructionReceived:
                    {
                        return 2;
                    }
                    default:
                    {
                        return base.GetStartPosition(stateOuter);
                    }
            }
        }
    }
}
