namespace ralraRex.DownloadManager.Common
{
    /// <summary>
    /// The tray icon shows three states. The service names its own: NotConnected (the service
    /// can't be reached) shows as Disconnected, ConnectedToService (the service holds its link to
    /// the update server) as Connected.
    /// </summary>
    public enum DownloadManagerConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        NotConnected = Disconnected,
        ConnectedToService = Connected
    }
}
