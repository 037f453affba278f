namespace ralraRex.DownloadManager.Common
{
    /// <summary>
    /// What the exchange workers need of the service that runs them: its link to the update
    /// server and whether it is stopping.
    /// </summary>
    public interface IDownloadManagerServiceHost
    {
        string UpdateHost { get; }
        int UpdatePort { get; }
        bool Connected { get; }
        bool Stopping { get; }

        bool WaitConnect(int timeout);
        bool WaitDisconnect(int timeout);
    }
}
