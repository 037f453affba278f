/*
 * Registers the update server as a Windows service when run by an installer tool, which finds it
 * through RunInstaller(true). It installs under LocalSystem with automatic start, then starts the
 * service straight after installation.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace ralraRex.UpdateServer.Service
{
    [System.ComponentModel.RunInstaller(true)]
    public class ServiceInstaller : Installer
    {
        private readonly System.ServiceProcess.ServiceInstaller _serviceInstaller;
        private IContainer components;

        public ServiceInstaller()
        {
            InitializeComponent();

            var serviceProcessInstaller = new ServiceProcessInstaller();
            serviceProcessInstaller.Account = ServiceAccount.LocalSystem;

            _serviceInstaller = new System.ServiceProcess.ServiceInstaller();
            _serviceInstaller.Description = "F3 TAIL Update Server Service";
            // Matches the ServiceName set in Service.InitializeComponent; this name is also the
            // one OnAfterInstall starts.
            _serviceInstaller.ServiceName = "ralraRex.UpdateServer.Service";
            _serviceInstaller.StartType = ServiceStartMode.Automatic;

            Installers.Add(_serviceInstaller);
            Installers.Add(serviceProcessInstaller);

            AfterInstall += OnAfterInstall;
        }

        /// <summary>
        /// Starts the service at once, so it runs without waiting for the next boot.
        /// </summary>
        private void OnAfterInstall(object sender, InstallEventArgs e)
        {
            using (var sc =
                new ServiceController(_serviceInstaller.ServiceName))
            {
                sc.Start();
            }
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
        }
    }
}
