using System;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// События бизнес-логики рабочего места кассира (одни на процесс): устройства и менеджеры
    /// вызывают On..., подписчики (окна, журнал, внешние системы) получают данные события.
    /// </summary>
    public class BusinessLogicEvents
    {
        private static readonly BusinessLogicEvents _instance = new BusinessLogicEvents();

        public static BusinessLogicEvents Instance
        {
            get { return _instance; }
        }

        /// <summary>Получен (или убран) QR-код оплаты для показа покупателю.</summary>
        public event EventHandler<QRCodeEventArgs> PaymentQRCodeUpdated;

        public void OnPaymentQRCodeUpdated(QRCodeEventArgs e)
        {
            EventHandler<QRCodeEventArgs> handler = PaymentQRCodeUpdated;
            if (handler != null)
                handler(this, e);
        }
    }
}
