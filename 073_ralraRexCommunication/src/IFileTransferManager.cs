/*
 * Contract for a disposable file transfer client: open and close a session, list files and
 * directories, fetch file details, download files and upload streams.
 */
using System;
using System.IO;

namespace ralraRex.Communication
{
    public interface IFileTransferManager: IDisposable
    {
        void DownloadFile(TransferFileInfo ftpFileInfo);
        string[] GetFileList(string path);
        string[] GetDirectories(string path);
        void Open();
        void Close();
        TransferFileInfo GetFileInfo(string ftpFileName, string localFileName);
        void SendStream(Stream stream, string ftpFile);
        string DisplayPath(string path);        
    }
}
