/*
 * Forwards job storage calls to the server's job store, which the constructor fetches once. Reads
 * go through SafeInvoke and give null when the host offers no remote control. Save, Delete and
 * Clear go through Invoke and throw RemotingOperationException in that case.
 */
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
    /// <summary>Обертка для удаленного вызова интерфейса IJobStore</summary>
    public class JobStoreWrapper : IJobStore
    {
        readonly RemoteControlHostClient _remoteControl;
        readonly IJobStore _jobStore;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="remoteControl"></param>
        public JobStoreWrapper(RemoteControlHostClient remoteControl)
        {
            _remoteControl = remoteControl;
            if (_remoteControl.RemoteControl != null)
                _jobStore = _remoteControl.SafeInvoke(() => remoteControl.RemoteControl.JobStore);
        }

        /// <summary>
        /// Returns null, not an empty array, when no store was fetched, so callers must check for
        /// null.
        /// </summary>
        public string[] ListJobIds()
        {
            if (_jobStore != null)
                return _remoteControl.SafeInvoke(_jobStore.ListJobIds);
            return null;
        }

        public Job Load(string id)
        {
            if (_jobStore != null)
                return _remoteControl.SafeInvoke(() => _jobStore.Load(id));
            return null;
        }

        public void Save(Job job)
        {
            // With no remote store there is nothing to persist to, so writes report this as an
            // exception instead of doing nothing.
            if (_jobStore == null)
                throw new RemotingOperationException();

            _remoteControl.Invoke(() => _jobStore.Save(job));
        }

        public bool Delete(string id)
        {
            if (_jobStore == null)
                throw new RemotingOperationException();

            return _remoteControl.Invoke(() => _jobStore.Delete(id));
        }

        public void Clear()
        {
            if (_jobStore == null)
                throw new RemotingOperationException();

            _remoteControl.Invoke(_jobStore.Clear);
        }
    }
}
