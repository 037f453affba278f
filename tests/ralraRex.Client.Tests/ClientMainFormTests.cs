using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.GarroNex.Business;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.Client.Tests
{
    public class ClientMainFormTests
    {
        /// <summary>The PLUGIN table's rows for the menu's plug-ins.</summary>
        private static PLUGIN[] PluginRows()
        {
            DataTable table = new DataTable("PLUGIN");
            foreach (string column in new[] { "ID_PLUGIN", "NAME", "DESCRIPTION", "MNEMOCODE", "PLUGIN_GUID", "CLASS_NAME", "ASSEMBLY_NAME", "ID_PARAMETERS_SHEME", "ID_FOLDER" })
                table.Columns.Add(column);
            table.Rows.Add(1, "Информация о КИЗ", null, "KIZ_INFO", Guid.NewGuid().ToString(),
                "ralraRex.Kiz.Presentations.KizPresentation.KizInfoAction", "ralraRex.Kiz.Presentations", 0, 0);
            return table.Rows.Cast<DataRow>().Select(row => new PLUGIN(row)).ToArray();
        }

        /// <summary>
        /// As the client goes on after its start checks: the user's interface passes the menu
        /// filters (a GarroNex marketing item is hidden without GarroNex data), the main form is
        /// built from it and shown, and a menu item's plug-in, loaded by the plug-in loader from
        /// its PLUGIN row, opens its window inside the main form.
        /// </summary>
        [Fact]
        public void MainFormShowsTheMenuAndRunsAMenuItemsPlugIn()
        {
            var mui = new MetaUserInterface();
            mui.MenuItems.Add(new MetaActionAppMenu { Mnemocode = "MENU_KIZ_INFO", Text = "Информация о КИЗ", PluginCode = "KIZ_INFO", Visible = true });
            mui.MenuItems.Add(new MetaActionAppMenu { Mnemocode = "MENU_MARKET_CONTRACT_FD", Text = "Маркетинговые контракты GarroNex", PluginCode = "MARKET_CONTRACT_FD", Visible = true });

            GarroNexMenuUpdater.UpdateMenu(ref mui);

            using (var form = new ClientMainForm())
            {
                form.InitializeForm(mui);
                form.Show();
                Application.DoEvents();

                Assert.Same(form, AppManager.ClientMainForm);
                ToolStripItem item = Assert.Single(form.MainMenuStrip.Items.Cast<ToolStripItem>());
                Assert.Equal("Информация о КИЗ", item.Text);

                var action = (MetaAction)item.Tag;
                object plugin = PluginLoader.Run(PluginLoader.Find(PluginRows(), action.PluginCode));
                Application.DoEvents();

                Assert.Equal("ralraRex.Kiz.Presentations.KizPresentation.KizInfoAction", plugin.GetType().FullName);
                Form window = Assert.Single(form.MdiChildren);
                Assert.Equal("ralraRex.Kiz.Presentations.BasePresentations.KizInfoSimpleForm", window.GetType().FullName);
                Assert.True(window.Visible);
                window.Close();
            }
        }

        /// <summary>
        /// The first module the user opens after the start is a menu item served by the PLUGIN
        /// table: the command asks the table's business logic (ralraRex.Server.Core, in the program
        /// folder but not loaded by the start) for the row, and that logic goes to the database.
        /// Run in a fresh domain of the test folder, as a client just started, with the database
        /// server's address pointed at a listener on this machine.
        /// </summary>
        [Fact]
        public void APluginTableMenuItemOpenedFirstReachesThePluginTable()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string config = Path.GetTempFileName();
            try
            {
                File.WriteAllText(config, "<configuration><appSettings><add key=\"ConnectionString\" value=\"Data Source=127.0.0.1,"
                    + ((IPEndPoint)listener.LocalEndpoint).Port + ";Initial Catalog=ralraRex;User ID=user;Password=password;Connect Timeout=2\" /></appSettings></configuration>");
                AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
                setup.ConfigurationFile = config;
                AppDomain client = AppDomain.CreateDomain("client", null, setup);
                try
                {
                    client.DoCallBack(OpenPluginTableMenuItem);
                    Assert.Equal("SqlException", client.GetData("result"));
                }
                finally
                {
                    AppDomain.Unload(client);
                }
                Assert.True(listener.Pending());
            }
            finally
            {
                listener.Stop();
                File.Delete(config);
            }
        }

        private static void OpenPluginTableMenuItem()
        {
            string result = AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "ralraRex.Server.Core") ? "already loaded" : null;
            try
            {
                ClientMainForm.RunAction(new MetaActionAppMenu { Mnemocode = "MENU_GOS_CONTRACT", Text = "Госконтракты", PluginCode = "GOS_CONTRACT", Visible = true });
            }
            catch (Exception ex)
            {
                result = result ?? (ex is System.Data.SqlClient.SqlException ? "SqlException" : ex.ToString());
            }
            AppDomain.CurrentDomain.SetData("result", result);
        }
    }
}
