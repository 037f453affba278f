using System;

namespace ralraRex.DownloadManager.Common
{
    /// <summary>
    /// The download manager service as the tray program and the settings form see it, in this
    /// process or over remoting.
    /// </summary>
    public interface IDownloadManagerService : IDownloadManagerCachedSettings
    {
        DownloadManagerConnectionState ConnectionState { get; }

        event Action<EventArgs> ConnectionStateChanged;
        event Action<EventArgs> OldVersionError;
    }
}
