/*
 * Keeps proxy settings as strings under fixed keys in IAppSettings and exposes them as typed
 * properties. The password is stored encrypted. GetWebProxy builds a configured proxy only for
 * HttpConnect. Every other type gets a WebProxy with no address, which sends requests directly.
 * UseProxy4Host checks a host against the comma-separated exclusion list.
 */
using System;
using System.Net;
using ralraRex.Communication;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;

namespace ralraRex.DownloadManager
{
    public class ProxyConfig
    {
        private readonly IAppSettings _settingsManager;

        public ProxyConfig(IAppSettings settingsManager)
        {
            _settingsManager = settingsManager;
        }

        public EProxyType ProxyType
        {
            get
            {
                try
                {
                    // A missing or unparsable stored value makes Enum.Parse throw, and that falls
                    // back to NoProxy.
                    return (EProxyType)Enum.Parse(typeof (EProxyType), _settingsManager.GetValue("ProxyType"));
                }
                catch
                {
                    return EProxyType.NoProxy;
                }
            }
            set
            {
                _settingsManager.SetValue("ProxyType", value.ToString());
            }
        }

        public string ExcludeForUrls
        {
            get { return _settingsManager.GetValue("ExcludeForUrls"); }
            set { _settingsManager.SetValue("ExcludeForUrls", value); }
        }

        public string ProxyHost
        {
            get { return _settingsManager.GetValue("ProxyHost"); }
            set { _settingsManager.SetValue("ProxyHost",value); }
        }

        public int ProxyPort
        {
            get { return Utils.GetInt(_settingsManager.GetValue("ProxyPort")); }
            // The "0" format writes plain digits with no group separators.
            set { _settingsManager.SetValue("ProxyPort", value.ToString("0")); }
        }

        public string ProxyUser
        {
            get { return _settingsManager.GetValue("ProxyUser"); }
            set{_settingsManager.SetValue("ProxyUser",value);}
        }
        
        public string ProxyPass
        {
             get { return Utils.Decrypt(_settingsManager.GetValue("ProxyPass")); }
            set { _settingsManager.SetValue("ProxyPass",Utils.Encrypt(value)); }
        }

        
        public IWebProxy GetWebProxy()
        {
            // The FTP and SOCKS types are treated like NoProxy.
            switch (ProxyType)
            {
                case EProxyType.FtpOpen:
                case EProxyType.FtpUser:
                case EProxyType.FtpSite:
                case EProxyType.NoProxy:
                case EProxyType.Socks4:
                case EProxyType.Socks4a:
                case EProxyType.Socks5:
                    {
                        return new WebProxy();
                    }
                case EProxyType.HttpConnect:
                    {
                        var wp = new WebProxy(ProxyHost, ProxyPort);
             
                        string[] userParts = (ProxyUser ?? string.Empty).Split(new[] {'\\'}, 2);
                        string user = userParts[0];
                        string domen=string.Empty;
                
                        if (userParts.Length > 1)
                        {
                            domen = userParts[0];
                            user = userParts[1];            
                        }
                        wp.Credentials = new NetworkCredential(user, ProxyPass, domen);
                        
                        // WebProxy treats each BypassList entry as a regular expression, so
                        // entries are matched as patterns, not literal host names.
                        wp.BypassList = ExcludeForUrls.Split(new[] { ','}, StringSplitOptions.RemoveEmptyEntries);
                        wp.BypassProxyOnLocal = true;

                        return wp;
                    }
                default:
                    {
                        return new WebProxy();                        
                    }

            }
        }

        public bool UseProxy4Host(Uri uri)
        {
            string[] excludeUrls = ExcludeForUrls.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string url in excludeUrls)
            {
                if (uri.Host.Contains(url))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
