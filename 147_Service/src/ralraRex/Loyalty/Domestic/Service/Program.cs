/*
 * Service entry point. It checks the NLog configuration file, sets the ru-RU culture on the main
 * thread, which affects number and date formatting there, and then runs LoyaltyDomesticService
 * under the Windows service control manager.
 */
using ralraRex.MetaData.Core;
using System.Globalization;
using System.ServiceProcess;
using System.Threading;

namespace ralraRex.Loyalty.Domestic.Service
{
    static class Program
    {
        static void Main()
        {
            ralraRex.MetaData.Core.Logger.CheckLogConfig("NLog.config");

            CultureInfo culture = CultureInfo.CreateSpecificCulture("ru-RU");
            Thread.CurrentThread.CurrentUICulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;

            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new LoyaltyDomesticService() 
			};
            ServiceBase.Run(ServicesToRun);
        }
    }
}
