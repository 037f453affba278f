namespace ralraRex.Communication
{
    /// <summary>
    /// Proxy kinds an FTP connection may go through; None means direct.
    /// </summary>
    public enum EProxyType
    {
        None,

        FtpOpen,

        FtpSite,

        FtpUser,

        HttpConnect,

        Socks4,

        Socks4a,

        Socks5,

        // The name the download manager (084) gives a direct connection.
        NoProxy = None
    }
}
