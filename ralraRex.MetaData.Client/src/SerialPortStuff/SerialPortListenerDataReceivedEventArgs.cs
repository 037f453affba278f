using System;

namespace ralraRex.MetaData.SerialPortStuff
{
    /// <summary>
    /// Строка, принятая с последовательного порта (сканер штрихкодов).
    /// </summary>
    public class SerialPortListenerDataReceivedEventArgs : EventArgs
    {
        public SerialPortListenerDataReceivedEventArgs(byte[] bytes, string text)
        {
            Bytes = bytes;
            Text = text;
        }

        /// <summary>
        /// Данные, полученные не с порта (вставка текста, сканер-клавиатура): текст, те же байты в
        /// base64 (не хранятся отдельно) и байты; null-байты берутся из base64, затем из текста.
        /// </summary>
        public SerialPortListenerDataReceivedEventArgs(string text, string base64, byte[] bytes)
            : this(bytes ?? (base64 != null ? Convert.FromBase64String(base64) : System.Text.Encoding.Default.GetBytes(text ?? string.Empty)), text)
        {
        }

        /// <summary>Принятые байты без конца строки.</summary>
        public byte[] Bytes { get; private set; }

        /// <summary>Принятые байты текстом.</summary>
        public string Text { get; private set; }
    }
}
