// Stand-in for Rebex FTP's FtpTransferType: the data type of the transfers.
namespace Rebex.Net
{
    public enum FtpTransferType
    {
        Ascii,
        Binary,
    }
}
