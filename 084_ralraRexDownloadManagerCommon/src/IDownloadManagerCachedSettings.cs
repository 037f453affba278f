namespace ralraRex.DownloadManager.Common
{
    /// <summary>
    /// Settings edited in a cache: SaveSettings writes the changes, ResetSettings drops them.
    /// </summary>
    public interface IDownloadManagerCachedSettings : IDownloadManagerSettings
    {
        void SaveSettings();
        void ResetSettings();
    }
}
