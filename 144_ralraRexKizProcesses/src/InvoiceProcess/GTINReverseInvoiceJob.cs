/*
 * Lays out the fixed task chain for a reverse invoice document. The constructor adds the main
 * tasks in this order: a send with EKizGo.BarcodeReadySigma, a second send with EKizGo.B9USto4
 * using the same operation and factory, a box task built with GTINKizLoadFactory over three
 * statuses, and a notification check with GTINReverseInvoiceNotificationFactory for
 * ReverseInvoiceDirectRoaming. Each of these is followed by a GTINRepoSaveTask on the same
 * document, and one more save is registered as the error task. GetStartPosition maps outer states
 * to positions in this chain.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.InvoiceProcess
{
    /// <summary>
    /// Отгрузка.
    /// </summary>
    public class GTINReverseInvoiceJob :
        GTINJob
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public GTINReverseInvoiceJob(
            KizDocument doc)
            : base(
                doc)
        {
            // Отправляем на сервер документ
            AddMain(
                Kz.Task.Create<GTINRestSend2StepsTask>(
                    doc,
                    EKizOperation.ReverseInvoiceGisApi,
                    GTINTaskExtensions.Customize<GTINReverseInvoiceFactory>(
                        Kz.Task,
                        doc,
                        EKizGo.BarcodeReadySigma)));
            // Each work task is followed by a save of the same document. Counted from zero, the
            // work tasks therefore sit at positions 0, 2, 4 and 6.
            AddMain(
                Kz.Task.Create<GTINRepoSaveTask>(
                    doc));

            // Отправляем на сервер - результат формирования SSCC - перевод в статтую значения SGTIN_LOAD_CODE (Тригер на заполнения SSCC со стороны Сервера)
            AddMain(
                Kz.Task.Create<GTINRestSend2StepsTask>(
                    doc,
                    EKizOperation.ReverseInvoiceGisApi,
                    GTINTaskExtensions.Customize<GTINReverseInvoiceFactory>(
                        Kz.Task,
                        doc,
                        EKizGo.B9USto4)));
            // The two sends above differ only in the EKizGo value given to Customize. Both use
            // EKizOperation.ReverseInvoiceGisApi and GTINReverseInvoiceFactory.
            AddMain(
                Kz.Task.Create<GTINRepoSaveTask>(
                    doc));

            // Задание на перевод для коробок из Ожидания в Ошибку.
            AddMain(
                Kz.Task.Create<GTINRestAcceptTask>(
                    doc,
                    EKizOperation.TransferToErrorOfSSCC,
                    GTINTaskExtensions.Customize<GTINKizLoadFactory>(
                        Kz.Task,
                        doc,
                        new[]
                            {
                                mark_sgtin_status_enum.SscсStatus,
                                mark_sgtin_status_enum.SscсStatusError,
                                mark_sgtin_status_enum.SgtinLoaded
                            },
                        EKizGo.B9USto4Await)));
            // The box task before this save lists SscсStatus in addition to SscсStatusError and
            // SgtinLoaded, and it is customized with EKizGo.B9USto4Await.
            AddMain(
                Kz.Task.Create<GTINRepoSaveTask>(
                    doc));

            // Отправляем на роуминг.
            AddMain(
                Kz.Task.Create<GTINRestAcceptTask>(
                    doc,
                    EKizOperation.ReverseInvoiceDirectRoaming,
                    GTINTaskExtensions.Customize<GTINReverseInvoiceNotificationFactory>(
                        Kz.Task,
                        doc,
                        EKizOperation.ReverseInvoiceDirectRoaming,
                        EKizGo.B9USto4Await4)));
            // The roaming check passes ReverseInvoiceDirectRoaming both to the task and to its
            // notification factory, and it runs last among the work tasks.
            AddMain(
                Kz.Task.Create<GTINRepoSaveTask>(
                    doc));

            // Если есть ошибки - записываем их в документ
            AddError(
                Kz.Task.Create<GTINRepoSaveTask>(
                    doc));
        }

        /// <summary>
        /// GetStartPosition
        /// </summary>
        /// <returns></returns>
        protected override int GetStartPosition(
            EKizStateOuter stateOuter)
        {
            // If positions count main tasks from zero in the order they were added, Начало skips
            // the first send and resumes at the B9USto4 send. BarcodeReady resumes at the box
            // task, and Отгружен resumes at the roaming check. The numbers match the direct job's,
            // but here they land on different tasks.
            switch (stateOuter)
            {
                case EKizStateOuter.Начало:
                    return 2;
                case EKizStateOuter.BarcodeReady:
                    return 4;
                case EKizStateOuter.Отгружен:
                    return 6;
            }

            // Any state without its own case is left to the base class to place.
            return base.GetStartPosition(
                stateOuter);
        }
    }
}
