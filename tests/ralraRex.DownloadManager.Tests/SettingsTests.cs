/*
 * Tests the download manager settings over an in-memory IAppSettings.
 * DownloadManagerCachedSettings holds edits until SaveSettings writes them to the store, and
 * ResetSettings drops them. DownloadManagerSettings reads ProxyType as None when the key is
 * missing or holds an unknown name.
 */
using System.Collections.Generic;
using ralraRex.Communication;
using ralraRex.DownloadManager.Common;
using ralraRex.Hosts;
using Xunit;

namespace ralraRex.DownloadManager.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// MemorySettings returns null for an unknown key, which the missing-proxy case relies on.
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
        public void SettingsFormEditsReachTheConfigOnlyWhenSaved()
        {
            var file = new MemorySettings();
            file.Values["UpdateHost"] = "localhost";
            file.Values["UpdatePort"] = "666";
            IDownloadManagerCachedSettings settings = new DownloadManagerCachedSettings(file);

            settings.UpdateHost = "127.0.0.1";
            settings.ProxyType = EProxyType.HttpConnect;
            // Both unsaved edits are discarded, so UpdateHost reads back the stored value.
            settings.ResetSettings();
            Assert.Equal("localhost", settings.UpdateHost);

            settings.UpdatePort = 667;
            settings.ProxyType = EProxyType.Socks5;
            // Saving writes the values as strings: the port 667 as "667" and the enum by its name.
            settings.SaveSettings();
            Assert.Equal("667", file.Values["UpdatePort"]);
            Assert.Equal("Socks5", file.Values["ProxyType"]);
        }

        [Fact]
        public void MissingOrUnknownProxyTypeMeansDirectConnection()
        {
            var file = new MemorySettings();
            var settings = new DownloadManagerSettings(file);
            Assert.Equal(EProxyType.None, settings.ProxyType);
            // settings was created before this change and still sees it, so ProxyType is read from
            // the store on each access. An unknown name falls back to None instead of throwing.
            file.Values["ProxyType"] = "NoSuchProxy";
            Assert.Equal(EProxyType.None, settings.ProxyType);
        }
    }
}
