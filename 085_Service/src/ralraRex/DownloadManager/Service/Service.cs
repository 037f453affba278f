/*
 * Hosts a DownloadManagerService inside a Windows service. OnStart creates and starts the inner
 * service, and OnStop stops it and sets a stop event. Program uses WaitStop on that event to
 * notice when the service stops itself in console mode.
 */
using ralraRex.DownloadManager.Common;
using ralraRex.Hosts;
using System;
using System.ServiceProcess;
using System.Threading;

namespace ralraRex.DownloadManager.Service
{
    internal partial class Service : ServiceBase
    {
        private DownloadManagerService _service;
        private readonly ManualResetEvent _evtStop;
        public Service()
        {
            InitializeComponent();
            _evtStop = new ManualResetEvent(false);
        }
        public bool WaitStop(int timeout)
        {
            return _evtStop.WaitOne(timeout);
        }

        /// <summary>
        /// On an old-version report, this prepares and launches the client updater, then calls Stop
        /// so that OnStop signals the stop event.
        /// </summary>
        private void OnOldVersionError(EventArgs obj)
        {
            var updater = _service.GetClientUpdater();
            updater.Prepare();
            _service.StartUpdater();
            Stop();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                _service = new DownloadManagerService(ClientType2.ralraRex_DownloadManager_Service);
                _service.OldVersionError += OnOldVersionError;

                _service.Start();
                // The event is reset only after a successful start, so a failed start leaves it as
                // it was.
                _evtStop.Reset();
            }
            catch
            {
                // Records a nonzero exit code before rethrowing, so the failed start is reported
                // to the service control manager.
                ExitCode = 1064;
                throw;
            }
        }
        protected override void OnStop()
        {
            _service.Stop();
            _evtStop.Set();
        }

        /// <summary>
        /// Exposes the protected OnStart for console mode.
        /// </summary>
        public void Start(params string[] args)
        {
            OnStart(args);
        }
    }
}
