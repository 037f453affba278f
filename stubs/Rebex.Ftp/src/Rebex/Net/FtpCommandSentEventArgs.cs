// Stand-in for Rebex FTP's FtpCommandSentEventArgs: a command line sent to the server.
using System;

namespace Rebex.Net
{
    public class FtpCommandSentEventArgs : EventArgs
    {
        public FtpCommandSentEventArgs(string command)
        {
            Command = command;
        }

        public string Command { get; private set; }
    }
}
