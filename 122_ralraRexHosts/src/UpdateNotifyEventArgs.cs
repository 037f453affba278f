/*
 * Builds serializable update-notification data: the constructor fills in the caller's message with
 * its parameters, FormatMessage adds a fixed prefix chosen by the event type, and the result and
 * creation time are exposed read-only.
 */
namespace ralraRex.Hosts
{
    using System;

    [Serializable]
    public class UpdateNotifyEventArgs : EventArgs, INotifyEventArgs
    {
        private readonly UpdateNotifyEvent _eventType;
        private readonly string _message;
        private readonly DateTime _date;

        public UpdateNotifyEvent EventType => _eventType;

        public string Message => _message;

        public DateTime Date => _date;

        /// <summary>
        /// An empty format with no parameters leaves the stored message as the event-type prefix
        /// alone.
        /// </summary>
        public UpdateNotifyEventArgs(UpdateNotifyEvent eventType) : this(eventType, string.Empty)
        {
        }

        public UpdateNotifyEventArgs(UpdateNotifyEvent eventType, string message, params object[] parameters)
        {
            _eventType = eventType;
            _date = DateTime.Now;
            // The message always goes through string.Format, so any braces in it must be valid
            // format items even with no parameters.
            _message = FormatMessage(eventType, string.Format(message, parameters));
        }

        private string FormatMessage(UpdateNotifyEvent eventType, string message)
        {
            string messageBase = string.Empty;

            switch (eventType)
            {
                case UpdateNotifyEvent.Start:
                    messageBase = "Обновление начинается";
                    break;
                case UpdateNotifyEvent.Finish:
                    messageBase = "Обновление завершено";
                    break;
                case UpdateNotifyEvent.Error:
                    messageBase = "Произошла ошибка";
                    break;
                case UpdateNotifyEvent.Progress:
                    messageBase = string.Empty;
                    break;
                case UpdateNotifyEvent.FinishError:
                    messageBase = "Обновление не применено";
                    break;
            }

            // The separator appears only when both parts are non-empty: Error with "disk full"
            // gives the Error prefix, ": ", then "disk full", while Progress or an unlisted type
            // with "50%" gives just "50%".
            bool colon = !(string.IsNullOrEmpty(messageBase) || string.IsNullOrEmpty(message));
            return string.Format("{0}{1}{2}", messageBase, colon ? ": " : string.Empty, message);
        }
    }
}
