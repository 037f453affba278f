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
        private class MemorySettings : IAppSettings
        {
            public readonly Dictionary<string, string> Values = new Dictionary<string, string>();
            public string[] Keys { get { return new List<string>(Values.Keys).ToArray(); } }
            public string GetValue(string key) { string value; return Values.TryGetValue(key, out value) ? value : null; }
            public void SetValue(string key, string value) { Values[key] = value; }
            public void DeleteKey(string key) { Values.Remove(key); }
        }

        [Fact]
        public void EditedSettingsReachTheFileOnlyWhenSaved()
        {
            var file = new MemorySettings();
            file.Values["UpdateHost"] = "localhost";
            file.Values["UpdatePort"] = "666";
            var settings = new BackupAgentCachedSettings(file);

            settings.UpdateHost = "127.0.0.1";
            settings.UpdatePort = 667;
            Assert.Equal("127.0.0.1", settings.UpdateHost);
            Assert.Equal("localhost", file.Values["UpdateHost"]);

            settings.ResetSettings();
            Assert.Equal(666, settings.UpdatePort);

            settings.UpdatePort = 668;
            settings.SaveSettings();
            Assert.Equal("668", file.Values["UpdatePort"]);
        }

        [Fact]
        public void TheSettingsWindowShowsTheUpdateServerAndTheAddedInstance()
        {
            var file = new MemorySettings();
            file.Values["UpdateHost"] = "localhost";
            file.Values["UpdatePort"] = "666";
            var settings = new BackupAgentCachedSettings(file);
            settings.AddUserDefinedInstance(new SqlServerInstance("SQLEXPRESS"));

            using (var form = new SqlServerInstancesForm(settings))
            {
                Assert.Equal("localhost", form.Controls.Find("tbHost", true)[0].Text);
                Assert.Equal("666", form.Controls.Find("nbPort", true)[0].Text);
                var instances = (TreeView)form.Controls.Find("tvInstances", true)[0];
                Assert.Contains("SQLEXPRESS", instances.Nodes.Cast<TreeNode>().Select(node => node.Text));
            }
        }
    }
}
