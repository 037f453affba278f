// Stand-in for Rebex FTP's FtpProxy: the proxy a connection goes through (a port of 0 keeps the default).
namespace Rebex.Net
{
    public class FtpProxy
    {
        public FtpProxyType ProxyType { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
