/*
 * Groups a file's name with its local and remote URL strings, all set together at construction,
 * plus a settable 64-bit DraftId and a LoadedParts count that both start at zero.
 */
using System;

namespace ralraRex.UpdateServer.Tasks.ImportDigitalInvoice
{
    internal class FileData
    {
        public string FileName;
        public string LocalFileUrl;
        public string RemoteFileUrl;

        public FileData(string fileName, string localFileUrl, string remoteFileUrl)
        {
            FileName = fileName;
            LocalFileUrl = localFileUrl;
            RemoteFileUrl = remoteFileUrl;
        }

        public Int64 DraftId { get; set; }

        public int LoadedParts { get; set; }
    }
}
