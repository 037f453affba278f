/*
 * Entry point that installs or uninstalls the Windows service, or runs it. A first argument
 * starting with / or - picks the installer action. Otherwise one Service is built: interactively
 * it runs as a console app and prints its notifications with dates; otherwise it is handed to the
 * service control manager.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Service
{
    static class Program
    {
        static void Main(string[] args)
        {
            Logger.CheckLogConfig("NLog.config");

            // this application uses russian localization
            var culture = System.Globalization.CultureInfo.CreateSpecificCulture("ru-RU");
            System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            if (args != null && args.Length > 0)
            {
                // Any switch-prefixed first argument ends the program at the return below, even an
                // unmatched one, so the service never starts.
                if (args[0][0] == '/' || args[0][0] == '-')
                {
                    // Drops the prefix and lowercases, so /Install and -i reach the switch as
                    // install and i.
                    var param = args[0].Remove(0, 1).ToLower();

                    switch (param)
                    {
                        case "i":
                        case "install":
                            {
                                ServiceInstallerUtility.Install();
                            }
                            break;
                        case "u":
                        case "uninstall":
                            {
                                ServiceInstallerUtility.Uninstall();
                            }
                            break;
                    }
                    return;
                }
            }

            var service = new Service();

            var servicesToRun = new ServiceBase[] { service };
            if (Environment.UserInteractive)
            {
                service.Notify += (e) =>
                {
                    // Notify hands over its argument as a base type, so it is cast to reach the
                    // dated message formatter.
                    var writedEventArgs = (Hosts.INotifyEventArgs)e;
                    Console.WriteLine(Hosts.NotifyUtils.GetDatedMessage(writedEventArgs));
                };

                service.Start(new string[0]);

                Console.WriteLine("Started");

                bool stopped = false;
                do
                {
                    // Checks the stop state with a zero timeout on each pass, so the loop spins
                    // until the service stops by itself or a key is pressed.
                    if (service.WaitStop(0))
                    {
                        stopped = true;
                        break;
                    }
                }
                while (!Console.KeyAvailable);
                // Only a key press leaves the service running: ReadKey consumes that key, then the
                // service is stopped.
                if (!stopped)
                {
                    Console.ReadKey();
                    service.Stop();
                }

                Console.WriteLine("Stopped");
            }
            else
            {
                ServiceBase.Run(servicesToRun);
            }
        }
    }
}
