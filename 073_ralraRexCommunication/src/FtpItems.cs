/*
 * Selects whether an FTP listing targets files or directories.
 */
namespace ralraRex.Communication
{
    public enum FtpItems
    {
        Files,
        Directories
    }
}
