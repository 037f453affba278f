/*
 * Gates access to the GarroNex module and offers to install it when it is missing. IsInstalled
 * checks the license first, then asks the database whether the product is present. When it is
 * absent, an info dialog is shown, and OK opens a download confirmation form. That form is handed
 * DownloadAndRunPDInstaller as the action that fetches and runs the setup program.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using ralraRex.MetaData;
using ralraRex.GarroNex.Client;
using ralraRex.GarroNex.Server;

namespace ralraRex.GarroNex.Business
{
    public static class GarroNexInstallManager
    {
        /// <summary>
        /// Returns true when the module is licensed or the database reports it installed. Otherwise
        /// it returns false, even if the user goes on to download and run the installer, so the
        /// caller must check again later.
        /// </summary>
        public static bool IsInstalled()
        {
            bool result = true;

            if (LicenseChecker.TryModuleLicensed(LicensedModules.GarroNex))
            {
                return result;
            }

            if (!GARRONEX_BL.IsGarroNexInstalled)
            {
                result = false;

                using (FormGarroNexInfo fpdi = new FormGarroNexInfo())
                {
                    DialogResult dlgRes = fpdi.ShowDialog();

                    if (dlgRes == DialogResult.OK)
                    {
                        using (FormDownloadConfirmation frm = new FormDownloadConfirmation(DownloadAndRunPDInstaller))
                        {
                            frm.ShowDialog();
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The proxy tuple is passed as host, port, user name and password, matching the WebProxy
        /// and NetworkCredential constructors; null means a direct connection.
        /// </summary>
        private static void DownloadAndRunPDInstaller(Tuple<string, int, string, string> proxy)
        {
            WebClient wClient = new WebClient();

            if (proxy != null)
            {
                wClient.Proxy = new WebProxy(proxy.Item1, proxy.Item2)
                {
                    Credentials = new NetworkCredential(proxy.Item3, proxy.Item4)
                };
            }

            Uri setupUrl = new Uri(@"http://distrib.example/new/Content/Distribs/Setup.exe");
            // A fixed name in the temp folder, so each download overwrites the previous one.
            string setupTempFileName = Path.Combine(Path.GetTempPath(), "Setup.exe");
            wClient.DownloadFile(setupUrl, setupTempFileName);

            if (File.Exists(setupTempFileName))
            {
                // Blocks the calling UI thread until the installer process exits.
                System.Diagnostics.Process.Start(setupTempFileName).WaitForExit();
            }
        }
    }
}
