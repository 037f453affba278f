using System;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// QR-код оплаты для показа покупателю (пустая строка — код убрать).
    /// </summary>
    public class QRCodeEventArgs : EventArgs
    {
        public QRCodeEventArgs(string qrCode)
        {
            QRCode = qrCode;
        }

        public string QRCode { get; private set; }
    }
}
