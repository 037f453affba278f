/*
 * Forwards the server's client collection through RemoteControlHostClient. The constructor fetches
 * the remote collection once, and each member then reads from it through SafeInvoke.
 */
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
    public class HostClientCollectionWrapper : IHostClientCollection
    {
        readonly RemoteControlHostClient _remoteControl;
        readonly IHostClientCollection _collection;

        public HostClientCollectionWrapper(RemoteControlHostClient remoteControl)
        {
            _remoteControl = remoteControl;
            if (_remoteControl.RemoteControl != null)
                _collection = _remoteControl.SafeInvoke(() => _remoteControl.RemoteControl.ClientCollection);
        }

        /// <summary>
        /// Both members return null when the host is not an IRemoteControlHost, because the
        /// collection was never fetched in that case.
        /// </summary>
        public HostClientWrapper[] ToArray()
        {
            if (_collection != null)
                return _remoteControl.SafeInvoke(_collection.ToArray);
            return null;
        }

        public DownloadManagerUpdateHostClientWrapper2 DownloadManager
        {
            get
            {
                if (_collection != null)
                    return _remoteControl.SafeInvoke(() => _collection.DownloadManager);
                return null;
            }
        }
    }
}
