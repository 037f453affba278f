/*
 * Entry point that calls CheckLogConfig with the NLog.config file name, then passes one
 * ExportService instance to ServiceBase.Run. Run blocks until the service stops.
 */
using System.Web;
using System.ServiceProcess;
using ralraRex.MetaData.Core;

namespace ralraRex.Export.Service
{
    static class Program
    {
        static void Main()
        {
            ralraRex.MetaData.Core.Logger.CheckLogConfig("NLog.config");
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new ExportService()
            };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
