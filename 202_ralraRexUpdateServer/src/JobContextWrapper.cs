/*
 * Presents the server's job context to local code by forwarding calls through
 * RemoteControlHostClient. The remote context is fetched once in the constructor. Status and the
 * factory methods go through Invoke. Environment and ClientCollection build fresh wrappers over
 * the same client.
 */
using System;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
    /// <summary>Обертка для удаленного вызова интерфейса IJobContext</summary>
    public class JobContextWrapper : IJobContext
    {
        readonly RemoteControlHostClient _remoteControl;
        readonly IJobContext _context;

        /// <summary>Конструктор</summary>
        public JobContextWrapper(RemoteControlHostClient remoteControl)
        {
            _remoteControl = remoteControl;
            if (_remoteControl.RemoteControl != null)
                _context = _remoteControl.SafeInvoke(() => _remoteControl.RemoteControl.JobContext);
        }

        /// <summary>
        /// Each read builds a new wrapper, and that wrapper's constructor fetches the remote
        /// environment again.
        /// </summary>
        public IUpdateServerEnvironment Environment
        {
            get { return new UpdateServerEnvironmentWrapper(_remoteControl); }
        }

        /// <summary>
        /// As with Environment, each read creates a new wrapper that fetches the remote collection
        /// in its constructor.
        /// </summary>
        public IHostClientCollection ClientCollection
        {
            get { return new HostClientCollectionWrapper(_remoteControl); }
        }

        public NotificationService NotificationService
        {
            get { return _context.NotificationService; }
        }

        public JobManagerStatus Status
        {
            get { return _remoteControl.Invoke(() => _context.Status); }
        }

        /// <summary>
        /// Any status other than Started counts as cancelling. Every call reads Status remotely, so
        /// a loop that calls this makes one round trip per check.
        /// </summary>
        public void ThrowIfCancelling()
        {
            if (Status != JobManagerStatus.Started)
                throw new OperationCanceledException();
        }

        public MessageListener CreateRemoteClientMessageListener()
        {
            return _remoteControl.Invoke(() => _context.CreateRemoteClientMessageListener());
        }

        public SendData CreateSendData(SendDataHeader[] headers, System.IO.Stream stream)
        {
            return _remoteControl.Invoke(() => _context.CreateSendData(headers, stream));
        }
    }
}
