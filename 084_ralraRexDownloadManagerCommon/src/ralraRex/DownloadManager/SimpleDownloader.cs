/*
 * Each operation parses the URL and branches on its scheme: file URLs use System.IO directly on
 * the URL string, ftp URLs open a new FtpSession with the host and credentials from the URL and
 * pass it the URL's path, and any other scheme throws NotSupportedException. No state is kept
 * between calls, and the FTP transfers inherit FtpSession's retry of up to six attempts per file.
 */
using System;
using System.IO;

namespace ralraRex.DownloadManager
{
    /// <summary>
    /// Простая закачка без всяких прокси, шаблонов и т.п.
    /// ‘айл или на сервер обновлений
    /// </summary>
    public class SimpleDownloader : IDownloader
    {
        public string[] ListFolderContents(string url, string mask)
        {
            Uri local = new Uri(url);
            if (local.Scheme == Uri.UriSchemeFile)
            {
                // Only the top directory is searched, and the mask follows Directory.GetFiles
                // wildcard rules here, while the FTP branch matches it with Glob.
                return Directory.GetFiles(url, mask, SearchOption.TopDirectoryOnly);
            }
            if (local.Scheme == Uri.UriSchemeFtp)
            {
                FtpSession session = new FtpSession(url);
                // Names returned from FTP may include a directory part, as the session's validator
                // recombines it.
                return session.List(local.LocalPath, mask);
            }
            throw new NotSupportedException();
        }

        public void Download(string url, string fileName, string localUrl)
        {
            Uri local = new Uri(url);
            if (local.Scheme == Uri.UriSchemeFile)
            {
                // The copy overwrites an existing local file with the same name.
                File.Copy(Path.Combine(url, fileName), Path.Combine(localUrl, fileName), true);
                return;
            }
            if (local.Scheme == Uri.UriSchemeFtp)
            {
                FtpSession session = new FtpSession(url);
                // The remote path is the URL path plus the file name, and the session saves it
                // under that same name in localUrl.
                session.Get(new string[] { Path.Combine(local.LocalPath, fileName) }, localUrl);
                return;
            }
            throw new NotSupportedException();
        }

        public long Send(string url, string localFilePath)
        {
            Uri local = new Uri(url);
            if (local.Scheme == Uri.UriSchemeFile)
            {
                File.Copy(localFilePath, Path.Combine(url, Path.GetFileName(localFilePath)), true);
                // The size returned is that of the local source file, not a figure read back from
                // the copy.
                return new FileInfo(localFilePath).Length;
            }
            if (local.Scheme == Uri.UriSchemeFtp)
            {
                FtpSession session = new FtpSession(url);
                session.Put(new string[] { localFilePath }, local.LocalPath);
                // As with the file branch, the length comes from the local file after the upload.
                return new FileInfo(localFilePath).Length;
            }
            throw new NotSupportedException();
        }

        public void DeleteRemoteFile(string url, string fileName)
        {
            Uri local = new Uri(url);
            if (local.Scheme == Uri.UriSchemeFile)
            {
                File.Delete(Path.Combine(url, fileName));
                return;
            }
            if (local.Scheme == Uri.UriSchemeFtp)
            {
                FtpSession session = new FtpSession(url);
                // The delete is sent once, without the retry used for transfers.
                session.Del(local.LocalPath, fileName);
                return;
            }
            throw new NotSupportedException();
        }

        public void CreateRemoteFolder(string url, string folderName)
        {
            // The folder name is appended before parsing, so both the scheme check and the FTP
            // path refer to the new folder, while the session is still built from the base URL.
            string path = Path.Combine(url, folderName);
            Uri local = new Uri(path);
            if (local.Scheme == Uri.UriSchemeFile)
            {
                Directory.CreateDirectory(path);
                return;
            }
            if (local.Scheme == Uri.UriSchemeFtp)
            {
                FtpSession session = new FtpSession(url);
                // MKD is sent only when listing this path fails.
                session.CreateFolder(local.LocalPath);
                return;
            }
            throw new NotSupportedException();
        }
    }
}
