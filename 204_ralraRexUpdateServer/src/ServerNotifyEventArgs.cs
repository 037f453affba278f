/*
 * Immutable server-level notification holding an event type, a creation time and a message. The
 * message is formatted from a pattern and its arguments, then prefixed with the event's label.
 */
using System;
using System.Data.SqlClient;

namespace ralraRex.UpdateServer
{
    [Serializable]
    public class ServerNotifyEventArgs : EventArgs, ralraRex.Hosts.INotifyEventArgs 
    {
        #region Поля
        private readonly ServerNotifyEvent _eventType;
        private readonly string _message;
        private readonly DateTime _date;
        #endregion Поля

        #region Public свойства
        public ServerNotifyEvent EventType
        {
            get { return _eventType; }
        }
        public string Message
        {
            get { return _message; }
        }
        public DateTime Date
        {
            get { return _date; }
        }
        #endregion Public свойства

        #region Приватные методы
        private string FormatMessage(ServerNotifyEvent eventType, string message)
        {
            string eventTypeStr = string.Empty;
            switch (eventType)
            {
                case ServerNotifyEvent.Untyped:
                    eventTypeStr = string.Empty;
                    break;
                case ServerNotifyEvent.ConfigReset:
                    eventTypeStr = "Настройки обновлены";
                    break;
                case ServerNotifyEvent.Exception:
                    eventTypeStr = "Ошибка";
                    break;
            }
            // The ": " separator appears only when both label and message are non-empty. Untyped
            // and unlisted types have no label, which leaves the bare message.
            bool bAddSep = !string.IsNullOrEmpty(eventTypeStr) && !string.IsNullOrEmpty(message);
            return string.Format("{0}{1}{2}", eventTypeStr, bAddSep ? ": " : string.Empty, message);
        }
        #endregion Приватные методы

		/// <summary>
		/// message is always a string.Format pattern, even with no arguments, so literal braces
		/// must be doubled and a null message throws. Example: Exception with "Timeout {0}" and 30
		/// gives "&lt;label&gt;: Timeout 30".
		/// </summary>
		public ServerNotifyEventArgs(ServerNotifyEvent eventType, string message, params object[] parameters) {
			_eventType = eventType;
			_message = FormatMessage(eventType, string.Format(message, parameters));
			_date = DateTime.Now;
		}

    	/// <summary>
    	/// An event with no text, such as ConfigReset, yields just its label.
    	/// </summary>
    	public ServerNotifyEventArgs(ServerNotifyEvent evt) 
            : this(evt, string.Empty)
        {
        }

        public ServerNotifyEventArgs(string message, params object[] parameters) 
            : this(ServerNotifyEvent.Untyped, message, parameters)
        {
        }
    }
}
