/*
 * Exposes client settings over an IAppSettings store. The update host and port are read and
 * written through ClientConfig on every access, and the proxy fields through a ProxyConfig built
 * on the same store. DownloadManagerCachedSettings places a CachedAppSettings in front of the
 * store, so edits go to the cache and SaveSettings or ResetSettings act on it.
 */
using System;
using System.Net;
using ralraRex.Communication;
using ralraRex.Hosts;

namespace ralraRex.DownloadManager.Common
{
    public class DownloadManagerSettings : IDownloadManagerSettings
    {
        private readonly IAppSettings _settings;
        private readonly ProxyConfig _proxyConfig;

        public IAppSettings Settings
        {
            get { return _settings; }
        }

        public ProxyConfig ProxyConfig
        {
            get { return _proxyConfig; }
        }

        public DownloadManagerSettings(IAppSettings settings)
        {
            _settings = settings;
            _proxyConfig = new ProxyConfig(_settings);
        }

        #region IDownloadManagerSettings Members

        public string UpdateHost
        {
            get
            {
                // Re-reads ClientConfig on each get rather than keeping a copy.
                var settings = ClientConfig.Read(_settings);
                return settings.UpdateHost;
            }
            set
            {
                var settings = ClientConfig.Read(_settings);
                // Writes only when the value differs, so assigning the same host again does not
                // touch the store.
                if (settings.UpdateHost == value)
                    return;

                settings.UpdateHost = value;
                ClientConfig.Write(_settings, settings);
            }
        }

        public int UpdatePort
        {
            get
            {
                var settings = ClientConfig.Read(_settings);
                return settings.UpdatePort;
            }
            set
            {
                var settings = ClientConfig.Read(_settings);
                if (settings.UpdatePort == value)
                    return;

                settings.UpdatePort = value;
                ClientConfig.Write(_settings, settings);
            }
        }

        /// <summary>
        /// Proxy properties pass straight through to the ProxyConfig built over the same store.
        /// </summary>
        public EProxyType ProxyType
        {
            get { return _proxyConfig.ProxyType; }
            set { _proxyConfig.ProxyType = value; }
        }

        public string ProxyHost
        {
            get { return _proxyConfig.ProxyHost; }
            set { _proxyConfig.ProxyHost = value; }
        }

        public int ProxyPort
        {
            get { return _proxyConfig.ProxyPort; }
            set { _proxyConfig.ProxyPort = value; }
        }

        public string ProxyUser
        {
            get { return _proxyConfig.ProxyUser; }
            set { _proxyConfig.ProxyUser = value; }
        }

        public string ProxyPass
        {
            get { return _proxyConfig.ProxyPass; }
            set { _proxyConfig.ProxyPass = value; }
        }

        public string ExcludeForUrls
        {
            get { return _proxyConfig.ExcludeForUrls; }
            set { _proxyConfig.ExcludeForUrls = value; }
        }

        /// <summary>
        /// Asks the system proxy which proxy it would use for a fixed probe address. GetProxy
        /// returns the address itself when no proxy applies, and that case yields null.
        /// </summary>
        public Uri FindProxy()
        {
            var proxy = WebRequest.GetSystemWebProxy();
            var uri = new Uri("http://www.microsoft.com");
            var foundProxy = proxy.GetProxy(uri);

            if (foundProxy.Equals(uri))
                return null;

            return foundProxy;
        }

        #endregion
    }

    public class DownloadManagerCachedSettings : DownloadManagerSettings, IDownloadManagerCachedSettings
    {
        public DownloadManagerCachedSettings(IAppSettings settings)
            : base(new CachedAppSettings(settings))
        {
        }

        #region IDownloadManagerCachedSettings Members

        /// <summary>
        /// Settings is always a CachedAppSettings here because the constructor wraps the given
        /// store in one, so the cast holds.
        /// </summary>
        public void SaveSettings()
        {
            ((CachedAppSettings)Settings).SaveSettings();
        }

        public void ResetSettings()
        {
            ((CachedAppSettings)Settings).ResetSettings();
        }
        #endregion
    }
}
