/*
 * Lets one executable install, uninstall or run the download manager service. A leading "/" or "-"
 * switch picks install or uninstall and then exits. With no switch it runs the service: in a
 * console session it drives the service directly, and otherwise it hands it to the service control
 * manager.
 */
using System;
using System.ServiceProcess;
using ralraRex.MetaData.Core;

namespace ralraRex.DownloadManager.Service
{
    class Program
    {
        static void Main(string[] args)
        {
            Logger.CheckLogConfig("NLog.config");
            // Any first argument that starts with a switch character ends the process after the
            // switch is handled, and an unknown switch does nothing.
            if (args != null && args.Length > 0 && (args[0][0]=='/'||args[0][0]=='-'))
            {
                // Drops the switch character and lowercases the rest, so "/Install" and "-i" reach
                // the same case.
                var param = args[0].Remove(0, 1).ToLower();
                switch (param)
                {
                    case "i":
                    case "install":
                        ServiceInstallerUtility.Install();
                        break;
                    case "u":
                    case "uninstall":
                        ServiceInstallerUtility.Uninstall();
                        break;
                    default:
                        break;
                }
                return;
            }
            var service = new Service();
            var ServicesToRun = new ServiceBase[] { service };
            // In console mode OnStart and OnStop are called by hand, because there is no service
            // control manager.
            if (Environment.UserInteractive)
            {
                service.Start();
                Console.WriteLine("Started");

                bool stop=false;
                // Polls with a zero timeout until either the service stops itself or a key is
                // pressed.
                while (true)
                {
                    if (service.WaitStop(0))
                    {
                        stop = true;
                        break;
                    }
                    if (Console.KeyAvailable)
                    {
                        Console.ReadKey();
                        break;
                    }
                }
                // Stop is called only after a key press, since a service that stopped itself has
                // already run OnStop.
                if (!stop)
                {
                    service.Stop();
                }
                Console.WriteLine("Stopped");
            }
            else
                ServiceBase.Run(ServicesToRun);
        }
    }
}
