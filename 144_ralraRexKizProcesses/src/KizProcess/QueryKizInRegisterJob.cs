/*
 * Loads codes from the register through an accept task with KizLoadFromRegisterFactory, given the
 * RETIRED_BY_SSCC_COMMISSION status, then saves the document; a save task is also the error task.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.MarkingProcesses;


namespace ralraRex.Kiz.Processes.KizProcess
{
    public class QueryKizInRegisterJob : GTINJob
    {
        public QueryKizInRegisterJob(KizDocument doc) : base(doc)
        {
            AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.QUERY_PACKINGS,
                Kz.Task.Customize<KizLoadFromRegisterFactory>(doc,
                    new[] {mark_sgtin_status_enum.RETIRED_BY_SSCC_COMMISSION}, EKizGo._106_LOAD_LP_INFO)));

            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }

        /// <summary>
        /// A document already in LOAD_PACKINGS starts at position 2; every other state uses the
        /// base mapping.
        /// </summary>
        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            switch (stateOuter)
            {
                case EKizStateOuter.LOAD_PACKINGS:
                    return 2;
                default:
                    return base.GetStartPosition(stateOuter);
            }
        }

    }
}
