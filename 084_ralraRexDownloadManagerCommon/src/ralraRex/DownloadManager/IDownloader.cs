namespace ralraRex.DownloadManager
{
    /// <summary>
    /// Lists, fetches, sends, deletes and creates remote files by URL.
    /// </summary>
    public interface IDownloader
    {
        string[] ListFolderContents(string url, string mask);
        void Download(string url, string fileName, string localUrl);
        long Send(string url, string localFilePath);
        void DeleteRemoteFile(string url, string fileName);
        void CreateRemoteFolder(string url, string folderName);
    }
}
