/*
 * Event data carrying a text message and an optional state object; Message returns an empty string
 * rather than null, and State stays null when the one-argument constructor is used.
 */
using System;

namespace ReplicationShared
{
    [Serializable]
    public class MessageEventArgs : EventArgs
    {
        private readonly object _state;
        private readonly String _message;

        public MessageEventArgs(string message)
        {
            _message = message;
        }
        public MessageEventArgs(object state, string message)
        {
            _state = state;
            _message = message;
        }

        public object State
        {
            get { return _state; }
        }

        public string Message
        {
            get { return _message ?? string.Empty; }
        }
    }

}
