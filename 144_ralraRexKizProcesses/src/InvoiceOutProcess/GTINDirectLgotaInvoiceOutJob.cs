/*
 * Builds the ordered task chain for the direct Lgota invoice-out job. The main chain has four REST
 * stages, and each is followed by a repository save, so every stage takes two positions. The error
 * chain saves, sends an error notification and saves again. GetStartPosition maps a stored outer
 * state to the position where a resumed job starts. Counting from zero, the values 2, 4 and 6
 * point at the REST task of stages 1, 2 and 3.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.InvoiceOutProcess
{
    public class GTINDirectLgotaInvoiceOutJob : GTINJob
    {
        public GTINDirectLgotaInvoiceOutJob(KizDocument doc)
            : base(doc)
        {
            // Этап 0: создание выбытия между юр лицами для ТД "Покупка ПВ на обычном складе РФ"
            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.StateDispatch,
                Kz.Task.Customize<GTINDirectLgotaInvoiceOutFactory>(doc, EKizGo.InvoiceOutB0toB2)));
            // The save after each REST task persists that stage's result before the next stage
            // runs.
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            // Этап 1: создание выбытия между юр лицами для ТД "Покупка продукции РФ в опт. торгах на РФ"
            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.StateDispatch,
                Kz.Task.Customize<GTINDirectLgotaInvoiceOutFactory>(doc, EKizGo.InvoiceOutB0toB3)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            // Этап 2: прием выбытия между юр лицами 
            AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.KizInfo,
                Kz.Task.Customize<GTINKizLoadFactory>(doc, new mark_sgtin_status_enum[0],
                    EKizGo.InvoiceOutB2toB5)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            // Этап 3: регистрация собственного поступления 
            AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.InvoiceOutNotification,
                Kz.Task.Customize<GTINDirectInvoiceOutNotificationFactory>(doc,
                    EKizOperation.InvoiceOutNotification, EKizGo.InvoiceOutB3toB5)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            // Заливка ошибок
            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
            // The error notification uses the same B3-to-B5 transition as stage 3.
            AddError(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.InvoiceOutErrorNotification,
                Kz.Task.Customize<GTINInvoiceOutErrorNotificationFactory>(doc,
                    EKizOperation.InvoiceOutErrorNotification, EKizGo.InvoiceOutB3toB5)));
            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }

        /// <summary>
        /// Example: a document stored in InvoiceOutB2toB5InvoiceOut resumes at position 4, which
        /// skips stages 0 and 1; states not listed fall back to the base mapping.
        /// </summary>
        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            switch (stateOuter)
            {
                case EKizStateOuter.InvoiceOutB0Load:
                    return 2;
                case EKizStateOuter.InvoiceOutB2toB5InvoiceOut:
                    return 4;
                case EKizStateOuter.InvoiceOutB3toB5Load:
                    return 6;
                default:
                    return base.GetStartPosition(stateOuter);
            }
        }

    }
}
