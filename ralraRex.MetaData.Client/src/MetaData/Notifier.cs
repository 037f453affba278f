using System;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Оповещения пользователя: пришло оповещение (MessageInitEvent), его надо показать
    /// (MessageEvent), пользователь открыл его (SendMessageToHandleEvent).
    /// </summary>
    public static class Notifier
    {
        /// <summary>Получено оповещение (например, от сервера); обработчики готовят сообщение.</summary>
        public static event EventHandler MessageInitEvent;

        /// <summary>Сообщение надо показать пользователю.</summary>
        public static event EventHandler MessageEvent;

        /// <summary>Пользователь открыл сообщение; sender - окно, в котором он это сделал.</summary>
        public static event EventHandler SendMessageToHandleEvent;

        public static void OnMessageInitEvent(object sender, MessageEventArgs e)
        {
            EventHandler handler = MessageInitEvent;
            if (handler != null)
                handler(sender, e);
        }

        public static void OnMessageEvent(object sender, MessageEventArgs e)
        {
            EventHandler handler = MessageEvent;
            if (handler != null)
                handler(sender, e);
        }

        public static void OnSendMessageToHandleEvent(object sender, MessageEventArgs e)
        {
            EventHandler handler = SendMessageToHandleEvent;
            if (handler != null)
                handler(sender, e);
        }
    }
}
