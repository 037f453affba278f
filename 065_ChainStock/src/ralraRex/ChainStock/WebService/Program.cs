/*
 * Checks the NLog configuration file, then sets the ru-RU culture for formatting and resources on
 * the main thread before running the chain stock Windows service.
 */
using ralraRex.MetaData.Core;
using System.Globalization;
using System.ServiceProcess;
using System.Threading;

namespace ralraRex.ChainStock.WebService
{
    static class Program
    {
        static void Main()
        {
            ralraRex.MetaData.Core.Logger.CheckLogConfig("NLog.config");
            var myCultureInfo = CultureInfo.CreateSpecificCulture("ru-RU");
            Thread.CurrentThread.CurrentUICulture = myCultureInfo;
            Thread.CurrentThread.CurrentCulture = myCultureInfo;
            ServiceBase[] servicesToRun = new ServiceBase[] { new ChainStockService() };
            ServiceBase.Run(servicesToRun);
        }
    }
}
