// Stand-in for Rebex FTP's FtpList: the entries of a directory listing.
using System.Collections.ObjectModel;

namespace Rebex.Net
{
    public class FtpList : Collection<FtpItem>
    {
    }
}
