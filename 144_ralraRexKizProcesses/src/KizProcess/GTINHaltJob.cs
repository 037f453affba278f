/*
 * Runs a halt load as two main steps: an accept task with GTINHaltFactory, which fills the
 * document's Halts, then GTINRepoHaltTask; GTINRepoSaveTask is registered as the error task.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;


namespace ralraRex.Kiz.Processes.KizProcess
{
    public class GTINHaltJob : GTINJob
    {
        public GTINHaltJob(KizDocument doc) : base(doc)
        {
            AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.QUERY_PACKINGS,
                Kz.Task.Customize<GTINHaltFactory>(doc, EKizOperation.QUERY_PACKINGS,
                    EKizGo._106_LOAD_LP_INFO)));

            AddMain(Kz.Task.Create<GTINRepoHaltTask>(doc));

            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }
    }
}
