using System;
using System.Collections.Generic;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Сообщение об ошибке для окна уведомлений: текст, строки подробностей (Keys) и источник.
    /// </summary>
    [Serializable]
    public class ErrorMessage
    {
        private readonly string text;
        private readonly List<string> keys = new List<string>();
        private readonly DateTime date = DateTime.Now;
        private EMessageSender sender;

        public ErrorMessage(string text)
        {
            this.text = text;
        }

        public string Text
        {
            get { return text; }
        }

        /// <summary>
        /// Текст сообщения (то же, что Text; так его читают обработчики оповещений).
        /// </summary>
        public string Message
        {
            get { return text; }
        }

        /// <summary>
        /// Строки подробностей в порядке показа.
        /// </summary>
        public List<string> Keys
        {
            get { return keys; }
        }

        public EMessageSender Sender
        {
            get { return sender; }
            set { sender = value; }
        }

        /// <summary>
        /// Время создания сообщения.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
        }

        public override string ToString()
        {
            return keys.Count == 0 ? text : string.Join(Environment.NewLine, keys);
        }
    }
}
