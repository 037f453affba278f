// Stand-in for Rebex FTP's FtpResponseReadEventArgs: a reply line read from the server.
using System;

namespace Rebex.Net
{
    public class FtpResponseReadEventArgs : EventArgs
    {
        public FtpResponseReadEventArgs(string response)
        {
            Response = response;
        }

        public string Response { get; private set; }
    }
}
