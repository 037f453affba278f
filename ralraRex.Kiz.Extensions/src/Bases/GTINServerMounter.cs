/*
 * Sets up installation of the exchange service: the process installer runs it under LocalSystem,
 * and the service installer sets its name, display name, description and automatic start. With
 * RunInstaller(false), installer tools do not pick up this class on their own.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Установщик службы обмена маркировки: служба от имени LocalSystem с автоматическим запуском.
    /// </summary>
    [RunInstaller(false)]
    public class GTINServerMounter : Installer
    {
        public GTINServerMounter(string serviceName, string displayName, string description)
        {
            Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem });
            Installers.Add(new ServiceInstaller
            {
                ServiceName = serviceName,
                DisplayName = displayName,
                Description = description,
                StartType = ServiceStartMode.Automatic
            });
        }
    }
}
