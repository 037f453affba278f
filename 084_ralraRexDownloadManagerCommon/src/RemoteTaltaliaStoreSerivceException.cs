/*
 * Exception that carries a read-only Timeout value alongside the message and inner exception. The
 * two-argument constructor sets Timeout to 5000.
 */
using System;

namespace ralraRex.DownloadManager.Common
{
    public class RemoteTaltaliaStoreSerivceException : Exception
    {
        private readonly int _timeout;

        public int Timeout
        {
            get { return _timeout; }
        }

        public RemoteTaltaliaStoreSerivceException(string message, Exception innerException, int timeout)
            : base(message, innerException)
        {
            _timeout = timeout;
        }

        public RemoteTaltaliaStoreSerivceException(string message, Exception innerException)
            : this(message, innerException, 5000)
        {
        }
    }
}
