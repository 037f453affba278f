/*
 * Event data that carries one read-only progress message, built from a plain string or from a
 * format string and its arguments.
 */
using System;
namespace ralraRex.UpdateServer
{
    [Serializable]
    public class TaskProgressEventArgs : EventArgs
    {
        private readonly string _message;
        public TaskProgressEventArgs(string message)
        {
            this._message = message;
            return;
        }
        /// <summary>
        /// The text is formatted before chaining, so a bad format string throws here, not when
        /// Message is read.
        /// </summary>
        public TaskProgressEventArgs(string format, params object[] args) : this(string.Format(format, args))
        {
            return;
        }
        public string Message
        {
            get
            {
                return this._message;
            }
        }
    }
}
