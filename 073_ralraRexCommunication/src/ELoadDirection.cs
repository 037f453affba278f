/*
 * Tells which way a transfer runs: download or upload.
 */
namespace ralraRex.Communication
{
    public enum ELoadDirection
    {
        Download,
        Upload
    }
}
