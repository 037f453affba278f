using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ralraRex.Hosts;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Окно сервера обновлений: подключается к службе сервера (205) по адресу из настроек программы
    /// (ServerHost, ServerPort) и показывает ServerForm.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Logger.CheckLogConfig("NLog.config");

            var culture = CultureInfo.CreateSpecificCulture("ru-RU");
            Thread.CurrentThread.CurrentUICulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The build date comes from this executable's AssemblyDateAttribute and is MinValue
            // when the attribute is absent; the checker shows its own message when Item1 is true.
            var attr = Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyDateAttribute)) as AssemblyDateAttribute;
            var programDate = attr != null ? attr.AssemblyDate : DateTime.MinValue;
            if (LicenseChecker.IsLicenseSupportExpired(programDate, true, false).Item1)
                return;

            // The task settings types lie in the Tasks folder, as beside the service: the job editor
            // offers them and the jobs read from the server carry them.
            var resolver = new TaskTypeAssemblyResolver(DirUtils.LocalDir);
            AppDomain.CurrentDomain.AssemblyResolve += resolver.OnAssemblyResolve;
            resolver.Reset();
            TaskTypeCache.TaskSettingsTypes = resolver.TaskSettingsTypes;

            var config = RemoteHostClientConfig.Read(new ConfigurationAppSettings());
            // With no host in the settings the server is looked for on this machine.
            var host = string.IsNullOrEmpty(config.ServerHost) ? "localhost" : config.ServerHost;

            using (var client = new RemoteControlHostClient(UpdateHostClient2.GetUpdateHostUri(host, config.ServerPort)))
            using (var jobListMessageCache = new JobListMessageCache(client))
            {
                var logger = new ServerLogFormLogger(client);
                client.OldVersionError += e => OnOldVersionError(client);
                client.BeginAutoConnect();
                var form = new ServerForm(client, jobListMessageCache, logger);
                form.ShowSettings += (sender, e) => ShowSettings(form, client);
                Application.Run(form);
            }
        }

        private static void ShowSettings(IWin32Window owner, RemoteControlHostClient client)
        {
            try
            {
                var environment = client.Environment;
                var config = environment.UpdateServerConfig;
                if (config == null)
                    return;
                using (var settingsForm = new ServerSettingsForm(config))
                {
                    if (settingsForm.ShowDialog(owner) == DialogResult.OK)
                        environment.UpdateServerConfig = config;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The server's version differs from this program's: the updater takes this program to the
        /// server's version, and the program ends.
        /// </summary>
        private static void OnOldVersionError(RemoteControlHostClient client)
        {
            try
            {
                client.GetClientUpdater().Prepare();
                client.StartUpdater();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Application.Exit();
        }
    }
}
