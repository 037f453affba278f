using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.BackupAgent;
using ralraRex.Hosts;
using Xunit;

namespace ralraRex.PartsA.Tests
{
    public class BackupAgentTests
    {
        /// <summary>
        /// Keeps settings in a dictionary: GetValue gives null for a missing key, SetValue adds or
        /// overwrites, and Keys is a copy.
        /// </summary>
        private class MemorySettings : IAppSettings
        {
            public readonly Dictionary<string, string> Values = new Dictionary<string, string>();
            public string[] Keys { get { return new List<string>(Values.Keys).ToArray(); } }
            public string GetValue(string key) { string value; return Values.TryGetValue(key, out value) ? value : null; }
            public void SetValue(string key, string value) { Values[key] = value; }
            public void DeleteKey(string key) { Values.Remove(key); }
        }

        [Fact]
        public void TheSettingsWindowShowsTheUpdateServerAndTheAddedInstance()
        {
            var file = new MemorySettings();
            file.Values["UpdateHost"] = "localhost";
            file.Values["UpdatePort"] = "666";
            // The cached settings take UpdateHost and UpdatePort from the store; the window shows
            // them and the added instance.
            var settings = new BackupAgentCachedSettings(file);
            settings.AddUserDefinedInstance(new SqlServerInstance("SQLEXPRESS"));

            using (var form = new SqlServerInstancesForm(settings))
            {
                // Find searches all children, so controls nested in panels or tabs are found too.
                Assert.Equal("localhost", form.Controls.Find("tbHost", true)[0].Text);
                Assert.Equal("666", form.Controls.Find("nbPort", true)[0].Text);
                var instances = (TreeView)form.Controls.Find("tvInstances", true)[0];
                Assert.Contains("SQLEXPRESS", instances.Nodes.Cast<TreeNode>().Select(node => node.Text));
            }
        }

        [Fact]
        public void AStoredPasswordWithAnEqualsSignReadsBackWhole()
        {
            var settings = new BackupAgentSettings(new MemorySettings());
            var instance = new SqlServerInstance("SQLEXPRESS");
            // The plain stored form separates pairs with ';' and key from value with '=', so an
            // '=' in the password must not cut it short.
            settings.SetSqlServerSecurity(instance, new SqlServerSecurity(false, "sa", "pa=ss"));

            SqlServerSecurity read;
            Assert.True(settings.GetSqlServerSecurity(instance, out read));
            Assert.Equal("sa", read.UserId);
            Assert.Equal("pa=ss", read.Password);
        }

        [Fact]
        public void AStoredPasswordIsNotPlainTextInTheSettingsAndOneStoredBeforeStillReads()
        {
            var file = new MemorySettings();
            var settings = new BackupAgentSettings(file);
            var instance = new SqlServerInstance("SQLEXPRESS");
            settings.SetSqlServerSecurity(instance, new SqlServerSecurity(false, "sa", "secret"));
            // The store must not hold the password as readable text.
            Assert.DoesNotContain("secret", file.Values["SQLEXPRESS"]);

            SqlServerSecurity read;
            settings.GetSqlServerSecurity(instance, out read);
            Assert.Equal("secret", read.Password);

            // The older plain form, written straight to the store, must still give its password
            // back.
            file.Values["SQLEXPRESS"] = "IntegratedSecurity=False;UserId=sa;Password=old";
            settings.GetSqlServerSecurity(instance, out read);
            Assert.Equal("old", read.Password);
        }
    }
}
