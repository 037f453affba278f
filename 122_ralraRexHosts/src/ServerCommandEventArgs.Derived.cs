/*
 * Serializable event data holding a command message and the local time at which the object was
 * created; both values are fixed at construction.
 */
namespace ralraRex.Hosts
{
    using System;

    [Serializable]
    public class ServerCommandEventArgs : EventArgs, INotifyEventArgs
    {
        private readonly string _message;
        private readonly DateTime _date;

        public string Message => _message;

        public DateTime Date => _date;

        public ServerCommandEventArgs(string message)
        {
            _message = message;
            _date = DateTime.Now;
        }
    }
}
