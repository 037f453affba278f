/*
 * Chains the unpacking run for one document: a two-step send with the SentUnpack customization, a
 * repository save, a second send with ReceivedUnpack, another save, and a save as the only error
 * task.
 */
namespace ralraRex.Kiz.Processes.KizProcess
{
    using ralraRex.Kiz.Extensions.Bases;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.Kiz.Processes.MarkingProcesses;

    public class GTINUnpackingJob : GTINJob
    {
        public GTINUnpackingJob(KizDocument doc)
            : base(doc)
        {
            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.KizUnpackAggregation, Kz.Task.Customize<GTINUnpackingFactory>(doc, EKizGo.SentUnpack)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.KizUnpackAggregation, Kz.Task.Customize<GTINUnpackingFactory>(doc, EKizGo.ReceivedUnpack)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }

        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            // A document already in ReadyToUnpack starts at position 2 instead of the base
            // position; if positions count from zero in AddMain order, that is the ReceivedUnpack
            // send.
            if (stateOuter == EKizStateOuter.ReadyToUnpack)
                return 2;

            return base.GetStartPosition(stateOuter);
        }
    }
}
