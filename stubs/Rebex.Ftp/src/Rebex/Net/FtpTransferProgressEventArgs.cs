// Stand-in for Rebex FTP's FtpTransferProgressEventArgs: the bytes moved since the previous report.
using System;

namespace Rebex.Net
{
    public class FtpTransferProgressEventArgs : EventArgs
    {
        public FtpTransferProgressEventArgs(FtpTransferState state, long bytesSinceLastEvent)
        {
            State = state;
            BytesSinceLastEvent = bytesSinceLastEvent;
        }

        public FtpTransferState State { get; private set; }

        public long BytesSinceLastEvent { get; private set; }
    }
}
