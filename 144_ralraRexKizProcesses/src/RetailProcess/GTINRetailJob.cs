/*
 * Builds the step chain for a retail sale: a direct and a reverse two-step cheque send through
 * GTINRetailFactory, then a KIZ status load, each followed by a GTINRepoSaveTask. The error chain
 * only saves. GetStartPosition lets a document already in a later state skip the steps it has
 * finished.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.RetailProcess
{
    /// <summary>
    /// Класс задачи отгрузки населению
    /// </summary>
    public class GTINRetailJob : GTINJob
    {

        /// <summary>
        /// Конструктор задачи отгрузки населению
        /// </summary>
        /// <param name="doc">Данные документа</param>
        public GTINRetailJob(KizDocument doc) : base(doc)
        {
            AddMain(Kz.Task.Create<GTINRestChequeTask>(doc, EKizOperation.SendChequeIndividualReceiptSaleMessage, 
                Kz.Task.Customize<GTINRetailFactory>(doc, EKizGo.SendChequeIndividualReceiptSaleMessage))); // Парадигма два шага
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddMain(Kz.Task.Create<GTINRestChequeTask>(doc, EKizOperation.SendChequeIndividualReceiptSaleMessage,
                Kz.Task.Customize<GTINRetailFactory>(doc, EKizGo.SendChequeIndividualReceiptSaleMessageReverse))); // Парадигма два шага
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
                // The status load accepts six SGTIN statuses. One of them is OnMarking, which is
                // also the state that GetStartPosition maps to this step.
                AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.GetSgtinAcceptKizStatus,
                Kz.Task.Customize<GTINKizLoadFactory>(doc, new[]
                    {
                       mark_sgtin_status_enum.DisappearedWithoutBeingSold,
                       mark_sgtin_status_enum.OnMarking,
                       mark_sgtin_status_enum.CancelledPrint,
                       mark_sgtin_status_enum.PackageCheckControlWaitInfo,
                       mark_sgtin_status_enum.PackageCheckControlWaitReturnInfo,
                       mark_sgtin_status_enum.CheckedControlWaitReturnInfo
                    },
                    EKizGo.RepeatGetSgtinAcceptKizStatusReverse)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }


        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            // Counting the AddMain calls from zero, InCirculation resumes at index 2, the reverse
            // cheque send, and OnMarking at index 4, the status load; other states use the base
            // position.
            switch (stateOuter)
            {
                case EKizStateOuter.InCirculation:
                    return 2;
                case EKizStateOuter.OnMarking:
                    return 4;
                default:
                    return base.GetStartPosition(stateOuter);
            }
        }
    }
}
