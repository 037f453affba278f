using System;

namespace WfaRunCancebleSQL
{
    /// <summary>
    /// Разбирает информационное сообщение сервера (RAISERROR ... WITH NOWAIT) вида
    /// "@Init:Текст;@ProgressMax:2;@Progress:1": по событию на каждую пару "@Имя:Значение".
    /// Сообщение, которое не начинается с '@' (например, "10 percent processed."), даёт одно
    /// событие с пустым именем и значением, равным всему тексту.
    /// </summary>
    public class InfoMessageParser
    {
        private readonly string message;
        private readonly EventHandler<InfoMessageEventArgs> handler;

        public InfoMessageParser(string message, EventHandler<InfoMessageEventArgs> handler)
        {
            this.message = message ?? string.Empty;
            this.handler = handler;
        }

        public void Parse()
        {
            if (handler == null)
                return;

            if (!message.StartsWith("@"))
            {
                handler(this, new InfoMessageEventArgs(string.Empty, message, message));
                return;
            }

            foreach (string part in message.Split(';'))
            {
                if (part.Length == 0)
                    continue;
                int colon = part.IndexOf(':');
                string name = colon < 0 ? part : part.Substring(0, colon);
                string value = colon < 0 ? string.Empty : part.Substring(colon + 1);
                handler(this, new InfoMessageEventArgs(name, value, message));
            }
        }
    }
}
