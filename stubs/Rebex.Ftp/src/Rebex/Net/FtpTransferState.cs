// Stand-in for Rebex FTP's FtpTransferState: which way a reported transfer goes.
namespace Rebex.Net
{
    public enum FtpTransferState
    {
        None,
        Downloading,
        Uploading,
    }
}
