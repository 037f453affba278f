// Stand-in for Rebex FTP's FtpException: a failed FTP operation, with the server's reply when there was one.
using System;

namespace Rebex.Net
{
    public class FtpException : Exception
    {
        public FtpException(string message, FtpResponse response, Exception inner)
            : base(message, inner)
        {
            Response = response;
        }

        public FtpResponse Response { get; private set; }
    }
}
