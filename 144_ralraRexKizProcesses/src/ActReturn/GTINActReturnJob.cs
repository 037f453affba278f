/*
 * Defines the return-act operation as an ordered chain of main steps: the return act is sent
 * twice, with the factory customized for ActReturnSent and then ActReturnReceive; code statuses
 * are loaded accepting returned or import-in-progress states; then a notification is sent. A save
 * step follows each of these. If a main step fails, the error chain saves, sends a rejection
 * notification and saves again. GetStartPosition maps the resumable outer states to zero-based
 * indices in the main list.
 */
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.InvoiceOutProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Processes.ActReturn
{
    public class GTINActReturnJob : GTINJob
    {
        public GTINActReturnJob(KizDocument doc)
            : base(doc)
        {
            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.MoveReturn, Kz.Task.Customize<GTINActReturnFactory>(doc, EKizGo.ActReturnSent)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.MoveReturn, Kz.Task.Customize<GTINActReturnFactory>(doc, EKizGo.ActReturnReceive)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.LoadKM, Kz.Task.Customize<GTINKizLoadFactory>
                (doc, new mark_sgtin_status_enum[] { mark_sgtin_status_enum.returned, mark_sgtin_status_enum.import_inprogress, mark_sgtin_status_enum.import_inprogress_pack }, EKizGo.KizCheckSource)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.SetStateNnt, Kz.Task.Customize<GTINDirectInvoiceOutNotificationFactory>(doc, EKizOperation.SetStateNnt, EKizGo.InvoiceSendNotification)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddError(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.SetNntRejected, Kz.Task.Customize<GTINInvoiceOutErrorNotificationFactory>(doc, EKizOperation.SetNntRejected, EKizGo.InvoiceSendNotification)));
            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }

        /// <summary>
        /// Indices are zero-based in the main list. State 374 resumes at index 2, the second send.
        /// State 385 resumes at 4, the status load. State 388 resumes at 6, the notification. In
        /// each case the save before it is skipped. Other states go to the base, where only None_0
        /// starts at 0.
        /// </summary>
        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            switch (stateOuter)
            {
                case EKizStateOuter.ActReturnSent_374: // Обработка отправки акта возвращения
                    return 2;
                case EKizStateOuter.ActReturnReceive_385: // Обработка получения акта возвращения
                    return 4;
                case EKizStateOuter.ReceiveKizAndBalanceForActReturn_388:
                    return 6;
                default:
                    return base.GetStartPosition(stateOuter);
            }
        }
    }
}
