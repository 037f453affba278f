/*
 * Describes a host client collection: its added and removed change kinds, an array of wrapped
 * clients, and the download manager.
 */
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
    public enum HostClientCollectionChangedType
    {
        Added,
        Removed
    }

    public interface IHostClientCollection
    {
        HostClientWrapper[] ToArray();
        DownloadManagerUpdateHostClientWrapper2 DownloadManager { get; }
    }
}
