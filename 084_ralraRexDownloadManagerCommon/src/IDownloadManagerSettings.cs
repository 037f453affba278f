using System;
using ralraRex.Communication;

namespace ralraRex.DownloadManager.Common
{
    /// <summary>
    /// The download manager's settings: the update server it connects to and the proxy it goes
    /// through.
    /// </summary>
    public interface IDownloadManagerSettings
    {
        string UpdateHost { get; set; }
        int UpdatePort { get; set; }

        EProxyType ProxyType { get; set; }
        string ProxyHost { get; set; }
        int ProxyPort { get; set; }
        string ProxyUser { get; set; }
        string ProxyPass { get; set; }
        string ExcludeForUrls { get; set; }

        /// <summary>
        /// The system proxy for web requests, or null when requests go direct.
        /// </summary>
        Uri FindProxy();
    }
}
