using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace ralraRex.prinoTo.API.Host
{
    [RunInstaller(true)]
    public partial class PrinoToAPIInstaller : Installer
    {
        private IContainer components;
        private ServiceProcessInstaller prinoToAPIServiceProcessInstaller;
        private ServiceInstaller prinoToAPIServiceInstaller;

        public PrinoToAPIInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            prinoToAPIServiceProcessInstaller = new ServiceProcessInstaller();
            prinoToAPIServiceInstaller = new ServiceInstaller();
            // 
            // prinoToAPIServiceProcessInstaller
            // 
            prinoToAPIServiceProcessInstaller.Account = ServiceAccount.LocalSystem;
            prinoToAPIServiceProcessInstaller.Password = null;
            prinoToAPIServiceProcessInstaller.Username = null;
            // 
            // prinoToAPIServiceInstaller
            // 
            prinoToAPIServiceInstaller.DisplayName = "F3 TAIL API";
            prinoToAPIServiceInstaller.ServiceName = "prinoToAPIService";
            prinoToAPIServiceInstaller.StartType = ServiceStartMode.Automatic;
            // 
            // PrinoToAPIInstaller
            // 
            Installers.AddRange(new Installer[] {
            prinoToAPIServiceProcessInstaller,
            prinoToAPIServiceInstaller});

        }
    }
}
