/*
 * Client for remote control of an update server, built on LicensedUpdateHostClient2. It connects
 * to the stored URI and handles a server that is outdated or busy updating during Connect. Server
 * messages become events: busy-status changes update CurrentBusyStatus and raise
 * BusyStatusChanged, and other messages go to OnServerNotify. Queries and commands use Host cast
 * to IRemoteControlHost, called through SafeInvoke or Invoke. When that cast fails, queries give
 * defaults and commands throw. The wrapper classes take this client and use its RemoteControl,
 * SafeInvoke and Invoke members.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ralraRex.Hosts;
using ralraRex.MetaData;
using ralraRex.UpdateServer.Common;

namespace ralraRex.UpdateServer
{
    #region Events

    /// <summary>
    /// Carries one update-progress line. Connect wraps each line fetched from the server in one of
    /// these and passes it through ServerNotify to OnServerNotify subscribers.
    /// </summary>
    public class UpdateServiceUpdateProgressArgs : EventArgs
    {
        private readonly string _progress;

        public string Progress
        {
            get { return _progress; }
        }

        public UpdateServiceUpdateProgressArgs(string progress)
        {
            _progress = progress;
        }
    }

    #endregion

    public class RemoteControlHostClient : LicensedUpdateHostClient2, IRemoteControlHostClient
    {
        /// <summary>
        /// Full connection address given to the constructor. ConnectUri returns it unchanged, while
        /// Uri reduces it to host and port.
        /// </summary>
        private readonly string _uri;
        /// <summary>
        /// Set on the first UpdateInProgressException and never cleared, so the stored progress is
        /// replayed at most once per client instance.
        /// </summary>
        private bool _gotUpdateProgress;

        #region Callbacks

        private Action<EventArgs> _oldVersionError;
        private EventHandler<BusyStatusEventArgs> _busyStatusChanged;

        /// <summary>Эвент возникает в случае если сервер более старой версии чем клиент</summary>
        public event Action<EventArgs> OldVersionError
        {
            // Lock-free subscribe: read the delegate, combine, and CompareExchange it back. If
            // another thread swapped the field meanwhile, CompareExchange returns that newer value
            // and the loop retries with it, so no concurrent subscription is lost.
            add
            {
                var oldValue = _oldVersionError;
                Action<EventArgs> newValue, comparand;
                do
                {
                    comparand = oldValue;
                    newValue = (Action<EventArgs>)Delegate.Combine(comparand, value);
                    oldValue = Interlocked.CompareExchange(ref _oldVersionError, newValue, comparand);
                } while (oldValue != comparand);
            }
            // Same retry loop as add, but with Delegate.Remove. Removing a handler that is not
            // subscribed leaves the delegate unchanged.
            remove
            {
                var oldValue = _oldVersionError;
                Action<EventArgs> newValue, comparand;
                do
                {
                    comparand = oldValue;
                    newValue = (Action<EventArgs>)Delegate.Remove(comparand, value);
                    oldValue = Interlocked.CompareExchange(ref _oldVersionError, newValue, comparand);
                } while (oldValue != comparand);
            }
        }
        private void OnOldVersionError(EventArgs e)
        {
            // Copying to a local first means a handler removed on another thread between the check
            // and the call cannot leave a null delegate to invoke.
            Action<EventArgs> temp = _oldVersionError;
            if (temp != null) temp(e);
        }

        public event EventHandler<BusyStatusEventArgs> BusyStatusChanged
        {
            // Uses the same CompareExchange retry pattern as OldVersionError, here for
            // BusyStatusChanged.
            add
            {
                var oldValue = _busyStatusChanged;
                EventHandler<BusyStatusEventArgs> newValue, comparand;
                do
                {
                    comparand = oldValue;
                    newValue = (EventHandler<BusyStatusEventArgs>)Delegate.Combine(comparand, value);
                    oldValue = Interlocked.CompareExchange(ref _busyStatusChanged, newValue, comparand);
                } while (oldValue != comparand);
            }
            remove
            {
                var oldValue = _busyStatusChanged;
                EventHandler<BusyStatusEventArgs> newValue, comparand;
                do
                {
                    comparand = oldValue;
                    newValue = (EventHandler<BusyStatusEventArgs>)Delegate.Remove(comparand, value);
                    oldValue = Interlocked.CompareExchange(ref _busyStatusChanged, newValue, comparand);
                } while (oldValue != comparand);
            }
        }

        #endregion

        protected override string ConnectUri
        {
            get { return _uri; }
        }

        /// <summary>
        /// Maps connection failures to outcomes. An outdated server raises OldVersionError and
        /// cancels. A server busy updating is treated as connected, and its progress is replayed.
        /// Any other exception is swallowed and leaves e.Cancel unchanged.
        /// </summary>
        protected override void Connect(System.ComponentModel.CancelEventArgs e, int aSecondTimeout)
        {
            try
            {
                base.Connect(e, 0);
            }
            catch (OldVersionException)
            {
                OnOldVersionError(EventArgs.Empty);
                e.Cancel = true;
            }
            catch (UpdateInProgressException)
            {
                // The server answered, even though it is updating, so the client counts as
                // connected rather than cancelling.
                Connected = true;
                if (_gotUpdateProgress)
                    return;

                _gotUpdateProgress = true;
                // A null result is replaced by an empty array, so the loop then sends nothing.
                var progress = GetUpdateProgress() ?? new string[0];
                foreach (var message in progress)
                    ServerNotify(new UpdateServiceUpdateProgressArgs(message));
            }
            catch
            {
                return;
            }
        }

        #region OnServerNotify

        private Action<EventArgs> _serverNotify;
        /// <summary>Метод вызывается сервером для передачи сообщения об обновлениях (ServerNotify)</summary>
        public event Action<EventArgs> OnServerNotify
        {
            add
            {
                var oldValue = _serverNotify;
                Action<EventArgs> newValue, comparand;
                do
                {
                    comparand = oldValue;
                    newValue = (Action<EventArgs>)Delegate.Combine(comparand, value);
                    oldValue = Interlocked.CompareExchange(ref _serverNotify, newValue, comparand);
                } while (oldValue != comparand);
            }
            remove
            {
                var oldValue = _serverNotify;
                Action<EventArgs> newValue, comparand;
                do
                {
                    comparand = oldValue;
                    newValue = (Action<EventArgs>)Delegate.Remove(comparand, value);
                    oldValue = Interlocked.CompareExchange(ref _serverNotify, newValue, comparand);
                } while (oldValue != comparand);
            }
        }
        /// <summary>Метод вызывается сервером для передачи сообщения об обновлениях (ServerNotify)</summary>
        public void ServerNotify(EventArgs e)
        {
            // Busy-status messages are consumed here: they update CurrentBusyStatus and raise
            // BusyStatusChanged, and the return keeps them from reaching OnServerNotify
            // subscribers. Every other message goes to OnServerNotify.
            var message = e as ServerBusyStatusChangedEventArgs;
            if (message != null)
            {
                CurrentBusyStatus = message.Status;
                if (_busyStatusChanged != null)
                    _busyStatusChanged(this, new BusyStatusEventArgs(message.Status));

                return;
            }

            var serverNotify = _serverNotify;
            if (serverNotify != null)
                serverNotify(e);
        }

        #endregion

        #region OnClientsChanged

        private Action<EventArgs> _clientsChanged;
        /// <summary>Событие возникает при изменении подключенных клиентов</summary>  
        public event Action<EventArgs> OnClientsChanged
        {
            add
            {
                var oldValue = _clientsChanged;
                Action<EventArgs> newValue, comparand;
                do
                {
                    comparand = oldValue;
                    newValue = (Action<EventArgs>)Delegate.Combine(comparand, value);
                    oldValue = Interlocked.CompareExchange(ref _clientsChanged, newValue, comparand);
                } while (oldValue != comparand);
            }
            remove
            {
                var oldValue = _clientsChanged;
                Action<EventArgs> newValue, comparand;
                do
                {
                    comparand = oldValue;
                    newValue = (Action<EventArgs>)Delegate.Remove(comparand, value);
                    oldValue = Interlocked.CompareExchange(ref _clientsChanged, newValue, comparand);
                } while (oldValue != comparand);
            }
        }
        /// <summary>
        /// Only copies the delegate and invokes it, so handlers run synchronously on the caller's
        /// thread.
        /// </summary>
        public void ClientsChanged(EventArgs e)
        {
            Action<EventArgs> temp = _clientsChanged;
            if (temp != null) temp(e);
        }

        #endregion

        /// <summary>Конструктор</summary>
        public RemoteControlHostClient(string uri)
            : base("RemoteHostClientChannel")
        {
            _uri = uri;
            // Taken as free until a busy-status message arrives or QueueQueryUpdate runs: the
            // server reports only changes of its status.
            CurrentBusyStatus = BusyStatus.Unknown;
        }

        /// <summary>Удаленное управление сервером</summary>
        public IRemoteControlHost RemoteControl
        {
            // Null when the connected host is not an IRemoteControlHost. The members below test
            // this to choose between a default result and an exception.
            get { return Host as IRemoteControlHost; }
        }

        public string Uri
        {
            get
            {
                var uri = new System.Uri(_uri);
                return string.Format("{0}:{1}", uri.Host, uri.Port);
            }
        }

        /// <summary>
        /// Written both by ServerNotify and by the task in QueueQueryUpdate, so it can change from
        /// another thread.
        /// </summary>
        public BusyStatus CurrentBusyStatus { get; private set; }

        protected override string UpdaterExecutable
        {
            get { return "ralraRex.Updater.exe"; }
        }

        /// <summary>
        /// Routes messages delivered by the base client into ServerNotify, so busy-status handling
        /// applies on both paths.
        /// </summary>
        public override void ServerMessage(EventArgs e)
        {
            ServerNotify(e);
        }

        #region LicensedUpdateHostClient Members

        public override ClientType2 ClientType
        {
            get { return ClientType2.AdminTools; }
        }

        #endregion

        /// <summary>
        /// Like the other queries here, gives null, or false, when the host offers no remote
        /// control, instead of throwing.
        /// </summary>
        public License ServerLicense
        {
            get
            {
                if (RemoteControl == null)
                    return null;

                return SafeInvoke(() => RemoteControl.ServerLicense);
            }
        }

        /// <summary>
        /// Each read creates a new wrapper, which fetches the remote environment in its
        /// constructor. Holding on to one wrapper avoids repeat fetches. ClientCollection, JobStore
        /// and JobContext behave the same way.
        /// </summary>
        public IUpdateServerEnvironment Environment
        {
            get { return new UpdateServerEnvironmentWrapper(this); }
        }

        public bool IsUpdating
        {
            get
            {
                if (RemoteControl == null)
                    return false;

                return SafeInvoke(() => RemoteControl.IsUpdating);
            }
        }

        public IHostClientCollection ClientCollection
        {
            get { return new HostClientCollectionWrapper(this); }
        }
        /// <summary>
        /// Commands, unlike queries, throw when the host is not remote-controllable, and they go
        /// through Invoke rather than SafeInvoke.
        /// </summary>
        public void DisconnectClient(HostClientWrapper wrapper)
        {
            if (RemoteControl == null)
                throw new Exception("Неверный тип сервера");

            Invoke(() => RemoteControl.DisconnectClient(wrapper));
        }

        public UpdateDescription GetNewUpdates()
        {
            if (RemoteControl == null)
                return null;

            return SafeInvoke(RemoteControl.GetNewUpdates);
        }

        public void BeginProcessUpdate(VersionFileDiff diff)
        {
            if (RemoteControl == null)
                throw new Exception("Неверный тип сервера");

            Invoke(() => RemoteControl.BeginProcessUpdate(diff));
        }

        public void SendMessage(HostClientWrapper wrapper, CustomMessageArgs e)
        {
            if (RemoteControl == null)
                throw new Exception("Неверный тип сервера");

            Invoke(() => RemoteControl.SendMessage(wrapper, e));
        }

        public void ResetVersion(VersionFile versionFile)
        {
            if (RemoteControl == null)
                throw new Exception("Неверный тип сервера");

            Invoke(() => RemoteControl.ResetVersion(versionFile));
        }

        #region Jobs

        public IJobStore JobStore
        {
            get { return new JobStoreWrapper(this); }
        }

        /// <summary>
        /// Returns the server's answer to queueing the job. A host without remote control throws
        /// before any remote call.
        /// </summary>
        public bool QueueJob(Job job)
        {
            if (RemoteControl == null)
                throw new Exception("Неверный тип сервера");

            return Invoke(() => RemoteControl.QueueJob(job));
        }

        public bool IsJobRunning(string id)
        {
            if (RemoteControl == null)
                return false;

            return SafeInvoke(() => RemoteControl.IsJobRunning(id));
        }

        public bool IsJobHasErrors(string id)
        {
            if (RemoteControl == null)
                return false;

            return SafeInvoke(() => RemoteControl.IsJobHasErrors(id));
        }

        #endregion

        /// <summary>
        /// Returns at once, and the remote call runs on a task-pool task. Busy is set and announced
        /// before the call. If the call succeeds, the status stays Busy until a busy-status message
        /// arrives through ServerNotify.
        /// </summary>
        public void QueueQueryUpdate()
        {
            if (RemoteControl == null)
                throw new Exception("Неверный тип сервера");

            Task.Factory.StartNew(() =>
            {
                CurrentBusyStatus = BusyStatus.Busy;
                if (_busyStatusChanged != null)
                    _busyStatusChanged(this, new BusyStatusEventArgs(CurrentBusyStatus));

                try
                {
                    RemoteControl.QueueQueryUpdate();
                }
                catch
                {
                    // A failed remote call leaves the status Unknown and announces it.
                    CurrentBusyStatus = BusyStatus.Unknown;
                    var busyStatusChanged = _busyStatusChanged;
                    if (busyStatusChanged != null)
                        busyStatusChanged(this, new BusyStatusEventArgs(CurrentBusyStatus));
                }
            });
        }

        public IJobContext JobContext
        {
            get { return new JobContextWrapper(this); }
        }
    }
}
