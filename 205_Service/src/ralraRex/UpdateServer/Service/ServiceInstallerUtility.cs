/*
 * Runs the .NET installer helper on this process's own executable to register or remove the
 * service, logging to the console with call stacks.
 */
using System.Configuration.Install;
using System.Diagnostics;


namespace ralraRex.UpdateServer.Service
{
    class ServiceInstallerUtility
    {
        /// <summary>
        /// Resolved once from the running process's main module.
        /// </summary>
        static readonly string ExePath = Process.GetCurrentProcess().MainModule.FileName;


        public static void Install()
        {
            var startArgs = new string[] { "/LogToConsole=true", "/ShowCallStack", ExePath };
            ManagedInstallerClass.InstallHelper(startArgs);
        }

        public static void Uninstall()
        {
            var uninstArgs = new string[] { "/uninstall", "/LogToConsole=true", "/ShowCallStack", ExePath };
            ManagedInstallerClass.InstallHelper(uninstArgs);
        }
    }
}
