/*
 * Defines a job that sends one f701 query, built by GTINQueryKizFactory with EKizGo._6_Выдача_СИЗ,
 * and then saves the document, also saving when an error occurs. A document already in
 * Состав_СИ_получен starts from position 2 rather than from the base choice.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.KizProcess
{
    public class GTINQueryKizJob : GTINJob
    {
        public GTINQueryKizJob(KizDocument doc) : base(doc)
        {
            AddMain(Kz.Task.Create<GTINRestSendTask>(doc, EKizOperation.f701, Kz.Task.Customize<GTINQueryKizFactory>(EKizGo._6_Выдача_СИЗ)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }

        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            switch (stateOuter)
            {
                case EKizStateOuter.Состав_СИ_получен:
                    return 2;
                default:
                    return base.GetStartPosition(stateOuter);
            }
        }
    }
}
