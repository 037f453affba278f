using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Kiz.Extensions.DataProcesses
{
    /// <summary>
    /// Коды операций запросов к сервису eF (поле Operation запроса - значение <see cref="EKizOperation"/>),
    /// которые сервис обрабатывает особо.
    /// </summary>
    public static class Operation
    {
        /// <summary>Уведомление об отказе отправителя (схема 251) по приходной накладной.</summary>
        public const int GTIN_REFUSAL_INVOICE_NOTIFICATION = (int)EKizOperation.RegisterSenderRejectInvoices;

        /// <summary>Уведомление об отказе получателя (схема 252) по расходной накладной.</summary>
        public const int GTIN_REFUSAL_INVOICE_OUT_NOTIFICATION = (int)EKizOperation.RegisterReceiverRejectionInvoices;
    }
}
