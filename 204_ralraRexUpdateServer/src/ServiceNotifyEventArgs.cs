/*
 * Serializable event data for a service notification that fixes three values at construction: the
 * service name, the local creation time and a display message built from the event type and a
 * formatted text; none of them can change afterwards.
 */
using System;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
    [Serializable]
    public class ServiceNotifyEventArgs : EventArgs, INotifyEventArgs
    {
        #region Properties

        private readonly string _serviceName;
        public string ServiceName
        {
            get { return _serviceName; }
        }

        private readonly string _message;
        public string Message
        {
            get { return _message; }
        }

        private readonly DateTime _date;
        public DateTime Date
        {
            get { return _date; }
        }
        #endregion

        #region Constructors & Destructor

        /// <summary>
        /// Passes an empty format with no parameters, so the message is only the name and the type
        /// text: ("S", Started) gives "S: " followed by the Started text, with no trailing
        /// separator.
        /// </summary>
        public ServiceNotifyEventArgs(string serviceName, ServiceNotifyEvent eventType)
            : this(serviceName, eventType, string.Empty)
        { }

        public ServiceNotifyEventArgs(string serviceName, ServiceNotifyEvent eventType, string message, params object[] parameters)
        {
            _serviceName = serviceName;
            _date = DateTime.Now;
            // message is a composite format string, so literal braces in it must be doubled even
            // when no parameters are passed, or string.Format throws.
            _message = FormatMessage(serviceName, eventType, string.Format(message, parameters));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds "service: type: message". Example: ("TaltaliaStore", Exception, "x") gives
        /// "TaltaliaStore: Ошибка: x".
        /// </summary>
        private string FormatMessage(string serviceName, ServiceNotifyEvent eventType, string message)
        {
            string type = string.Empty;
            switch (eventType)
            {
                case ServiceNotifyEvent.Starting:
                    type = "Сервис запускается";
                    break;
                case ServiceNotifyEvent.Started:
                    type = "Сервис запущен";
                    break;
                case ServiceNotifyEvent.Stop:
                    type = "Сервис остановлен";
                    break;
                case ServiceNotifyEvent.Exception:
                    type = "Ошибка";
                    break;
                case ServiceNotifyEvent.Progress:
                    type = string.Empty;
                    break;
            }

            // The ": " separator appears only when both type text and message are present;
            // Progress or an unlisted enum value leaves type empty, so ("S", Progress, "m") gives
            // "S: m".
            bool addDiv = !string.IsNullOrEmpty(type) && !string.IsNullOrEmpty(message);
            return string.Format("{0}: {1}{2}{3}", serviceName, type, addDiv ? ": " : string.Empty, message);
        }
        #endregion
    }
}
