/*
 * Assembles the destruction job as an ordered chain: send the document's codes through a
 * destruction factory, save, wait for acceptance by loading codes whose status is MAKET or
 * REVERT_DESTRUCTION, then save again. A save also serves as the error path. GetStartPosition lets
 * a document already in MarkDestructionReceived start partway instead of at the base position.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.DestructionProcess
{
    public class GTINDestructionJob : GTINJob
    {
        public GTINDestructionJob(KizDocument doc) : base(doc)
        {
            // Each task is built by GTINTaskExtensions.Create with an operation code and a factory
            // customized for this document with an EKizGo value.
            AddMain(GTINTaskExtensions.Create<GTINRestSendTask>(Kz.Task, doc, EKizOperation.MarkMasterSing1,
                GTINTaskExtensions.Customize<GTINDestructionFactory>(Kz.Task, doc, EKizGo.MasterDestruction))); //SendSgtins
            AddMain(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc)); // SaveDocument

            AddMain(GTINTaskExtensions.Create<GTINRestAcceptTask>(Kz.Task, doc, EKizOperation.MarkMasterLoadFTNoActive,
                GTINTaskExtensions.Customize<GTINKizLoadFactory>(Kz.Task, doc,
                    new mark_sgtin_status_enum[]
                        {mark_sgtin_status_enum.MAKET, mark_sgtin_status_enum.REVERT_DESTRUCTION},
                    EKizGo.GetCodesLoad))); // WaitSendSgtins DestructionReceived
            AddMain(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc)); // SaveDocument

            AddError(GTINTaskExtensions.Create<GTINRepoSaveTask>(Kz.Task, doc)); // SaveDocument
        }

        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            switch (stateOuter)
            {
                case EKizStateOuter.MarkDestructionReceived:
                    {
                        // Position 2 is a fixed number, so adding or reordering AddMain calls
                        // above means checking it again.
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
