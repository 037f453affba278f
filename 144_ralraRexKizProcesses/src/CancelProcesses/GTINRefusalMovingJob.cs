/*
 * Cancels a movement in two send-and-save rounds with GTINRefusalMovingFactory. The first round
 * customizes the factory with EKizGo.KizIsOut and the second with EKizGo.KizReceived. The error
 * chain saves the document.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.CancelProcesses
{
    public class GTINRefusalMovingJob : GTINJob
    {
        public GTINRefusalMovingJob(KizDocument doc) : base(doc)
        {
            AddMain(
                Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.ImplementDocSellerProposedDocSellerRefusedFinishedFacts,
                    Kz.Task.Customize<GTINRefusalMovingFactory>(doc, EKizGo.KizIsOut)));

            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            AddMain(
                Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.ImplementDocSellerProposedDocSellerRefusedFinishedFacts,
                    Kz.Task.Customize<GTINRefusalMovingFactory>(doc, EKizGo.KizReceived)));

            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }

        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            // Documents already Introduced begin at position 2. If positions count from zero, that
            // is the second send, so only the KizReceived round runs. Other states keep the base
            // start.
            if (stateOuter == EKizStateOuter.Introduced)
            {
                return 2;
            }

            return base.GetStartPosition(stateOuter);
        }
    }
}
