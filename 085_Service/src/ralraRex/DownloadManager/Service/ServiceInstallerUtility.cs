/*
 * Runs the installers in this executable in-process through ManagedInstallerClass, with the
 * install log written to the console.
 */
using System.Diagnostics;
using System.Configuration.Install;

namespace ralraRex.DownloadManager.Service
{
    internal class ServiceInstallerUtility
    {
        /// <summary>
        /// Points the install tooling at the running executable itself, which holds
        /// ServiceInstaller.
        /// </summary>
        private static readonly string ExePath = Process.GetCurrentProcess().MainModule.FileName;
        public static void Install()
        {
            ManagedInstallerClass.InstallHelper(new[] { "/LogToConsole=true", "/ShowCallStack", ExePath });
        }
        public static void Uninstall()
        {
            ManagedInstallerClass.InstallHelper(new[] { "/uninstall", "/LogToConsole=true", "/ShowCallStack", ExePath });
        }
    }
}
