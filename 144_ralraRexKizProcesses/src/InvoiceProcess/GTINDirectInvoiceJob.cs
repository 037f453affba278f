/*
 * Lays out the fixed task chain for a direct shipment document. The constructor adds the main
 * tasks in this order: a check of incoming notifications, a first send with EKizGo.B9USto4, a
 * second send with EKizGo.B9USto4Await, and a box task built with GTINKizLoadFactory. Each of
 * these is followed by a GTINRepoSaveTask on the same document, and one more save is registered as
 * the error task. GetStartPosition chooses where the chain resumes from the document's outer state
 * and falls back to the base class for any other state.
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
    public class GTINDirectInvoiceJob :
        GTINJob
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public GTINDirectInvoiceJob(
            KizDocument doc)
            : base(
                doc)
        {
            // Проверяем входящие уведомления по документу
            AddMain(
                Kz.Task.Create<GTINRestAcceptTask>(
                    doc,
                    EKizOperation.NullValueGisApi,
                    GTINTaskExtensions.Customize<GTINDirectInvoiceNotificationFactory>(
                        Kz.Task,
                        doc,
                        EKizOperation.NullValueGisApi,
                        EKizGo.BarcodeReadySigma)));
            // Every work task is paired with a save of the same document right after it. Counted
            // from zero, the work tasks therefore sit at positions 0, 2, 4 and 6, and the saves at
            // the odd positions.
            AddMain(
                Kz.Task.Create<GTINRepoSaveTask>(
                    doc));

            // Отправляем на сервер - результат формирования SSCC - перевод в статтую значения SGTIN_LOAD_CODE (Тригер на заполнения SSCC со стороны Сервера)
            AddMain(
                Kz.Task.Create<GTINRestSend2StepsTask>(
                    doc,
                    EKizOperation.DirectInvoiceGisApi,
                    GTINTaskExtensions.Customize<GTINDirectInvoiceFactory>(
                        Kz.Task,
                        doc,
                        EKizGo.B9USto4)));
            // Both sends use EKizOperation.DirectInvoiceGisApi and GTINDirectInvoiceFactory. They
            // differ only in the EKizGo value handed to Customize.
            AddMain(
                Kz.Task.Create<GTINRepoSaveTask>(
                    doc));

            // Повторная отправка на сервер с ожиданием результата.
            AddMain(
                Kz.Task.Create<GTINRestSend2StepsTask>(
                    doc,
                    EKizOperation.DirectInvoiceGisApi,
                    GTINTaskExtensions.Customize<GTINDirectInvoiceFactory>(
                        Kz.Task,
                        doc,
                        EKizGo.B9USto4Await)));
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
                                mark_sgtin_status_enum.SgtinLoaded,
                                mark_sgtin_status_enum.SscсStatusError
                            },
                        EKizGo.B9USto4Await4)));
            // The box task before this save filters on SgtinLoaded and SscсStatusError only. It is
            // customized with EKizGo.B9USto4Await4.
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
            // If positions count main tasks from zero in the order they were added, Начало resumes
            // at the first send and skips the notification check and its save. BarcodeReady
            // resumes at the awaited second send, and Отгружен resumes at the box task. Every
            // other state uses the base class's choice.
            switch (stateOuter)
            {
                case EKizStateOuter.Начало:
                    return 2;
                case EKizStateOuter.BarcodeReady:
                    return 4;
                case EKizStateOuter.Отгружен:
                    return 6;
            }

            return base.GetStartPosition(
                stateOuter);
        }
    }
}
