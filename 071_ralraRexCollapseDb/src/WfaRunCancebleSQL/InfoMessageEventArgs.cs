using System;

namespace WfaRunCancebleSQL
{
    /// <summary>
    /// Одно сообщение сервера о ходе выполнения: имя ("@Init", "@Progress" ...), значение и весь
    /// исходный текст сообщения.
    /// </summary>
    public class InfoMessageEventArgs : EventArgs
    {
        public InfoMessageEventArgs(string name, string value, string infoMessage)
        {
            Name = name;
            Value = value;
            InfoMessage = infoMessage;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }

        public string InfoMessage { get; private set; }
    }
}
