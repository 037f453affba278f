/*
 * Builds the step chain for shipping to unregistered individuals and legal entities. It runs two
 * two-step MoveUnregisteredOrder sends that differ only in their EKizGo value, then a KIZ status
 * load that accepts EmissionWaitPackingNotification and OnMarking. A GTINRepoSaveTask follows each
 * REST step, and the error chain only saves the document.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.InvoiceOutProcess
{
    /// <summary>
    /// Класс задачи отгрузки незарегистрированным юридическим и физическим лицам
    /// </summary>
    public class GTINUnregisteredInvoiceOutJob : GTINJob
    {
        /// <summary>
        /// Конструктор задачи отгрузки незарегистрированным юридическим и физическим лицам
        /// </summary>
        /// <param name="doc">Данные документа</param>
        public GTINUnregisteredInvoiceOutJob(KizDocument doc) : base(doc)
        {
            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.MoveUnregisteredOrder,
                Kz.Task.Customize<GTINUnregisteredInvoiceOutFactory>(doc, EKizGo.SendUnregisteredOrder)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.MoveUnregisteredOrder,
                Kz.Task.Customize<GTINUnregisteredInvoiceOutFactory>(doc, EKizGo.SendUnregisteredOrderReverse)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.GetSgtinAcceptKizStatus,
                Kz.Task.Customize<GTINKizLoadFactory>(doc, 
                    new[] {mark_sgtin_status_enum.EmissionWaitPackingNotification, mark_sgtin_status_enum.OnMarking}, 
                    EKizGo.RepeatGetSgtinAcceptKizStatusReverse)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }

        /// <inheritdoc />
        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            // Counting the AddMain calls from zero, Sold resumes at index 2, the reverse send, and
            // OnMarking at index 4, the status load; other states use the base position.
            switch (stateOuter)
            {
                case EKizStateOuter.Sold:
                    return 2;
                case EKizStateOuter.OnMarking:
                    return 4;
                default:
                    return base.GetStartPosition(stateOuter);
            }
        }
    }
}
