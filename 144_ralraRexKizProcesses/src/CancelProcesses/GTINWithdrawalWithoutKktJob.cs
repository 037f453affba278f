/*
 * Chains the withdrawal-without-KKT steps for one document: a Release send and a save, then a
 * Reject send and a save, with a save as the error path.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.CancelProcesses
{
    public class GTINWithdrawalWithoutKktJob : GTINJob
    {
        public GTINWithdrawalWithoutKktJob(KizDocument doc) : base(doc)
        {


            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.WithdrawalWithoutKkt, Kz.Task.Customize<GTINWithdrawalWithoutKktFactory>(doc, EKizGo.Release)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.WithdrawalWithoutKkt, Kz.Task.Customize<GTINWithdrawalWithoutKktFactory>(doc, EKizGo.Reject)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));

        }


        /// <summary>
        /// An Introduced document starts at position 2 of the main list instead of the base choice;
        /// counting from zero, that is the Reject send.
        /// </summary>
        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            switch (stateOuter)
            {
                case EKizStateOuter.Introduced:
                    return 2;
                default:
                    return base.GetStartPosition(stateOuter);
            }
        }
    }
}
