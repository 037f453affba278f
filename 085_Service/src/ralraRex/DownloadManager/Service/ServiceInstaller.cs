/*
 * Registers the service for the .NET install tooling through RunInstaller(true). It installs the
 * service to run as LocalSystem with automatic start. Once installation completes, the service is
 * started at once.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace ralraRex.DownloadManager.Service
{
    [RunInstaller(true)]
    public partial class ServiceInstaller : Installer
    {
        /// <summary>
        /// This field is kept so that OnAfterInstall can read the service name that was registered.
        /// </summary>
        private readonly System.ServiceProcess.ServiceInstaller _serviceInstaller;
        public ServiceInstaller()
        {
            InitializeComponent();
            var processInstaller = new ServiceProcessInstaller();
            processInstaller.Account = ServiceAccount.LocalSystem;
            _serviceInstaller = new System.ServiceProcess.ServiceInstaller();
            _serviceInstaller.Description = "F3 TAIL DownloadManager Service";
            _serviceInstaller.ServiceName = "ralraRex.DownloadManager.Service";
            _serviceInstaller.StartType = ServiceStartMode.Automatic;
            // The process installer supplies the account and the service installer supplies the
            // per-service settings, so both must be in Installers.
            Installers.Add(_serviceInstaller);
            Installers.Add(processInstaller);

            AfterInstall += OnAfterInstall;
        }

        /// <summary>
        /// Starts the newly installed service right away rather than waiting for the next boot.
        /// </summary>
        private void OnAfterInstall(object sender, InstallEventArgs e)
        {
            using (var sc = new ServiceController(_serviceInstaller.ServiceName))
            {
                sc.Start();
            }
        }
    }
}
