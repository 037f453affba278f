/*
 * Installer that installutil discovers through RunInstaller(true). It registers the service under
 * a fixed display name and service name. The designer components are disposed only when disposing
 * is true.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace ralraRex.Export.Service
{
    [RunInstaller(true)]
    public class ProjectInstaller : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components;
        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller;
        private System.ServiceProcess.ServiceInstaller serviceInstaller;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
	
        #region Component Designer generated code

        /// <summary>
        /// Account is left at its default and both credentials are null, so installation prompts
        /// for the account the service will run under.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller = new ServiceProcessInstaller();
            this.serviceInstaller = new ServiceInstaller();
            // 
            // serviceProcessInstaller
            // 
            this.serviceProcessInstaller.Password = null;
            this.serviceProcessInstaller.Username = null;
            // 
            // serviceInstaller
            // 
            this.serviceInstaller.DisplayName = "F3 TAIL - Служба доступа к данным";
            this.serviceInstaller.ServiceName = "F3 TAIL - Служба доступа к данным";
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new Installer[] {
                                                         this.serviceProcessInstaller,
                                                         this.serviceInstaller});
			
        }
        #endregion
    }

}
