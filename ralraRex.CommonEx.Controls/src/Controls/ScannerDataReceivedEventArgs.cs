using System;
using System.Text;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Считанный штрихкод: текст и, если сканер отдал их, байты как есть.
    /// </summary>
    public class ScannerDataReceivedEventArgs : EventArgs
    {
        public ScannerDataReceivedEventArgs(string barCode)
            : this(barCode, null)
        {
        }

        public ScannerDataReceivedEventArgs(string barCode, byte[] bytes)
        {
            BarCode = barCode ?? string.Empty;
            Bytes = bytes;
        }

        public string BarCode { get; private set; }

        /// <summary>
        /// Байты сканера; null, если код пришёл клавишами.
        /// </summary>
        public byte[] Bytes { get; private set; }

        /// <summary>
        /// Код в Base64: байты сканера или, без них, текст в UTF-8.
        /// </summary>
        public string Base64
        {
            get { return Convert.ToBase64String(Bytes ?? Encoding.UTF8.GetBytes(BarCode)); }
        }
    }

    public delegate void ScannerDataReceivedHandler(ScannerDataReceivedEventArgs e);
}
