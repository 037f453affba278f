/*
 * Connection parameters for the remote signing service: a host, plus a proxy switch with proxy
 * host, numeric port, user and password.
 */
namespace ralraRex.EDM.Common.Settings
{
    /// <summary>
    ///     Настройки подключения к сервису удалённого подписания
    /// </summary>
    public class EdmApiClientSettings
    {
        public string Host { get; set; }
        public bool IsUseProxy { get; set; }
        public string ProxyHost { get; set; }
        public int ProxyPort { get; set; }
        public string ProxyUser { get; set; }
        public string ProxyUserPassword { get; set; }
    }
}
