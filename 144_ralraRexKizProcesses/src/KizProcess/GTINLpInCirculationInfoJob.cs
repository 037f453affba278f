/*
 * Loads medicine circulation data for a document: an accept task driven by
 * GTINLpInCirculationInfoFactory queries the registry, GTINLpInCirculationInfoTask handles the
 * result, and a repository save follows, with a save task also registered for errors.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;


namespace ralraRex.Kiz.Processes.KizProcess
{
    public class GTINLpInCirculationInfoJob : GTINJob
    {
        public GTINLpInCirculationInfoJob(KizDocument doc) : base(doc)
        {
            AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.QUERY_PACKINGS,
                Kz.Task.Customize<GTINLpInCirculationInfoFactory>(doc, EKizOperation.QUERY_PACKINGS,
                    EKizGo._106_LOAD_LP_INFO)));

            AddMain(Kz.Task.Create<GTINLpInCirculationInfoTask>(doc));

            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }
    }
}
