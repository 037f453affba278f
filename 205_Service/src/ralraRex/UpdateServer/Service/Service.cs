/*
 * Hosts an UpdateServer as a Windows service that can also be driven from an interactive process.
 * The constructor hooks a TaskTypeAssemblyResolver rooted at the local directory into assembly
 * resolution for the AppDomain. OnStart resets that resolver, checks the license, hands the
 * resolver's task settings types to TaskTypeCache, then builds and starts the server and
 * subscribes to its events. When the server raises OldVersionError, the updater is launched, as a
 * service or as an executable, and this service stops itself. _evtStop is reset when a start
 * succeeds and set by OnStop, which is what WaitStop waits on.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;

namespace ralraRex.UpdateServer.Service
{
    class Service : ServiceBase
    {
        /// <summary>
        /// Created anew by each OnStart; OnStop calls Stop on it, so a stop expects an earlier
        /// successful start.
        /// </summary>
        UpdateServer _server;
        /// <summary>
        /// Unsignalled means running or not yet stopped.
        /// </summary>
        private readonly ManualResetEvent _evtStop;
        private readonly TaskTypeAssemblyResolver _resolver;
        private IContainer components;

        public Service()
        {
            InitializeComponent();

            _evtStop = new ManualResetEvent(false);
            _resolver = new TaskTypeAssemblyResolver(Hosts.DirUtils.LocalDir);
            // Subscribed once per instance, before any OnStart, so every later start uses the same
            // resolver.
            AppDomain.CurrentDomain.AssemblyResolve +=
                _resolver.OnAssemblyResolve;
        }

        /// <summary>
        /// Returns true if OnStop set the event within timeout milliseconds, false if the wait
        /// timed out; Timeout.Infinite waits without limit.
        /// </summary>
        public bool WaitStop(int timeout)
        {
            return _evtStop.WaitOne(timeout);
        }

        private string GetServiceName()
        {
            // Only a process running under the service control manager is looked up: WMI returns
            // the Win32_Service entries whose ProcessId equals this pid, and the first one's Name
            // is returned. In interactive mode, or when nothing matches, the method throws.
            if (!Environment.UserInteractive)
            {
                var pid = Process.GetCurrentProcess().Id;
                var searcher = new ManagementObjectSearcher(
                    $"SELECT * FROM Win32_Service where ProcessId = {pid}");
                foreach (var o in searcher.Get())
                {
                    var mo = (ManagementObject)o;
                    return mo["Name"].ToString();
                }
            }
            throw new Exception("Cant find Service Name");
        }

        private void OnOldVersionError(EventArgs obj)
        {
            // As a service, the updater is started through its own service, named from the file
            // name without ".exe", here "ralraRex.UpdateService".
            if (!Environment.UserInteractive)
            {
                using (var controller = new ServiceController(
                    Path.GetFileNameWithoutExtension("ralraRex.UpdateService.exe")))
                {
                    // Waits for the updater service to be fully stopped, then retries while Start
                    // fails only because the updater service has left the stopped state meanwhile.
                    while (true)
                    {
                        // WaitForStatus has no timeout here, so this blocks until the updater
                        // service reports Stopped.
                        if (controller.Status != ServiceControllerStatus.Stopped)
                            controller.WaitForStatus(ServiceControllerStatus.Stopped);
                        try
                        {
                            // The updater receives this process's id, this service's name and the
                            // directory of this executable.
                            controller.Start(new[]
                            {
                                $"/processId:{Process.GetCurrentProcess().Id}",
                                $"/run:\"{GetServiceName()}\"",
                                $"/localDir:\"{Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName)}\""
                            });
                            break;
                        }
                        catch (InvalidOperationException ex)
                        {
                            // ServiceController caches Status, so without Refresh the check below
                            // would read the state from before Start failed.
                            controller.Refresh();
                            if (controller.Status == ServiceControllerStatus.Stopped)
                            {
                                // Writes to the EventLog that ServiceBase supplies for this
                                // service.
                                EventLog.WriteEntry(ex.ToString(), EventLogEntryType.Error);
                                break;
                            }
                        }
                    }
                }
            }
            if (Environment.UserInteractive)
            {
                // With UseShellExecute set, WorkingDirectory is where the relative file name is
                // looked for, so the updater executable must be in LocalDir. Unlike the service
                // path, /run gets this executable's file name.
                Process.Start(new ProcessStartInfo
                {
                    Arguments =
                        $"/processId:{Process.GetCurrentProcess().Id} " +
                        $"/run:\"{Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName)}\" " +
                        $"/localDir:\"{Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName)}\"",
                    FileName = "ralraRex.UpdateService.exe",
                    UseShellExecute = true,
                    WorkingDirectory = Hosts.DirUtils.LocalDir,
                });
            }
            // In both modes this runs OnStop, which stops the server and signals _evtStop.
            Stop();
        }

        public event Action<EventArgs> Notify;

        void OnNotify(EventArgs e)
        {
            // Copying the delegate first keeps it from becoming null between the check and the
            // call if a handler is removed.
            var temp = Notify;
            if (temp != null) temp(e);
        }
        private void CheckLicense()
        {
            MetaData.LicenseChecker.ThrowError = true;
            var license = MetaData.LicenseChecker.License;

            MetaData.LicenseChecker.CheckLicenseFile(license);

            var da = (Attribute.GetCustomAttribute(
                Assembly.GetEntryAssembly(), typeof(AssemblyDateAttribute)) as AssemblyDateAttribute);
            // An entry assembly without AssemblyDateAttribute yields DateTime.MinValue as its
            // build date.
            var assemblyDate = (da != null) ? da.AssemblyDate : DateTime.MinValue;

            // When Item1 is true, start fails with a message saying license support for this
            // version has expired.
            if (MetaData.LicenseChecker.IsLicenseSupportExpired(assemblyDate, false, false).Item1)
                throw new Exception("Срок лицензионной поддержки для этой версии истёк");
        }

        protected override void OnStart(string[] args)
        {
            // Resetting first makes every start, including a restart after OnStop, begin with
            // fresh resolver state.
            _resolver.Reset();
            try
            {
                CheckLicense();
                TaskTypeCache.TaskSettingsTypes =
                    _resolver.TaskSettingsTypes;
                _server = new UpdateServer(false);

                _server.Notify += OnNotify;
                _server.OldVersionError += OnOldVersionError;
                _server.Start();
                // Reached only if the server started, so a caller of WaitStop keeps waiting only
                // after a successful start.
                _evtStop.Reset();
            }
            catch
            {
                // Set before rethrowing so that a failed start leaves a non-zero exit code.
                ExitCode = 1064;
                throw;
            }
        }

        protected override void OnStop()
        {

            _server.Stop();
            _evtStop.Set();
        }

        /// <summary>
        /// Public entry point for interactive hosts, since OnStart is protected; OnStart does not
        /// read args.
        /// </summary>
        public void Start(params string[] args)
        {
            OnStart(args);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.ServiceName = "ralraRex.UpdateServer.Service";
        }
    }
}
