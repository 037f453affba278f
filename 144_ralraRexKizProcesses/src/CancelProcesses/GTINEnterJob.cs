/*
 * Runs the enter process as two send-and-save rounds with GTINEnterFactory. The first round
 * customizes the factory with EKizGo.KizIsOut and the second with EKizGo.KizReceived. The error
 * chain saves the document.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.CancelProcesses
{
    public class GTINEnterJob : GTINJob
    {
        public GTINEnterJob(KizDocument doc) : base(doc)
        {
            AddMain(
                Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.AttachDocSellerPlacedFacts,
                    Kz.Task.Customize<GTINEnterFactory>(doc, EKizGo.KizIsOut)));

            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            AddMain(
                Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.AttachDocSellerPlacedFacts,
                    Kz.Task.Customize<GTINEnterFactory>(doc, EKizGo.KizReceived)));

            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }

        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            // A document whose items are already Introduced starts at position 2. If positions
            // count from zero, as list indices do, that is the second send, so the KizIsOut round
            // is skipped. Other states use GTINJob's choice.
            if (stateOuter == EKizStateOuter.Introduced)
            {
                return 2;
            }

            return base.GetStartPosition(stateOuter);
        }
    }
}
