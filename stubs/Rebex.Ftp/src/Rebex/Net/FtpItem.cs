// Stand-in for Rebex FTP's FtpItem: one entry of a directory listing.
namespace Rebex.Net
{
    public class FtpItem
    {
        internal FtpItem(string name, bool isDirectory, bool isFile)
        {
            Name = name;
            IsDirectory = isDirectory;
            IsFile = isFile;
        }

        public string Name { get; private set; }

        public bool IsDirectory { get; private set; }

        public bool IsFile { get; private set; }
    }
}
