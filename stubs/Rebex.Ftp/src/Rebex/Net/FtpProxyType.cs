// Stand-in for Rebex FTP's FtpProxyType: the kinds of proxy a connection can go through.
namespace Rebex.Net
{
    public enum FtpProxyType
    {
        None,
        FtpOpen,
        FtpSite,
        FtpUser,
        HttpConnect,
        Socks4,
        Socks4a,
        Socks5,
    }
}
