/*
 * Turns a URL into an ACCESS_POINT description and runs listing, downloading, uploading, deletion
 * and folder creation through an AccessPointManager built from it. Every public method builds a
 * fresh manager from its URL, so no connection state is shared between calls; only the proxy
 * settings given to the constructor are kept. FTP URLs become FTP access points whose host, port,
 * path and credentials come from the URL, and any other scheme becomes a local directory access
 * point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ralraRex.CommonEx.AccessPoint;

namespace ralraRex.DownloadManager
{
    public class AccessPointDownloader : IDownloader
    {
        readonly ProxyConfig _proxyConfig;

        public AccessPointDownloader(ProxyConfig proxyConfig)
        {
            _proxyConfig = proxyConfig;
        }

        /// <summary>
        /// The Uri constructor throws for a relative or malformed URL before any access point is
        /// filled in.
        /// </summary>
        AccessPointManager CreateAccessPointManagerFromUrl(string url)
        {
            Uri uri = new Uri(url);

            ACCESS_POINT ap = new ACCESS_POINT();
            ap.MNEMOCODE = "DownloadManager";
            ap.DESCRIPTION = "Менеджер закачек сервера обновлений";
            ap.Is_system = true;
            ap.PACKET_PASSWORD = string.Empty;

            // Proxy fields are filled only when the configuration says this host goes through the
            // proxy; otherwise they keep the defaults of ACCESS_POINT.
            if (_proxyConfig.UseProxy4Host(uri))
            {
                ap.ProxyTypeEnum = _proxyConfig.ProxyType;
                ap.PROXY_SERVER = _proxyConfig.ProxyHost;
                ap.PROXY_SERVER_PORT = _proxyConfig.ProxyPort;
                ap.PROXY_USER = _proxyConfig.ProxyUser;
                ap.PROXY_PASSWORD = _proxyConfig.ProxyPass;
            }

            if (uri.Scheme == Uri.UriSchemeFtp)
            {
                ap.ActiveProtocolEnum = AccessPointProtocol.FTP;
                ap.FTP_SERVER = uri.Host;
                ap.FTP_SERVER_PORT = uri.Port;
                ap.FTP_DIRECTORY = uri.AbsolutePath;

                string userInfo = uri.UserInfo;
                // A URL with no user info gets anonymous FTP credentials.
                if (string.IsNullOrEmpty(userInfo))
                {
                    ap.FTP_USER = "anonymous";
                    ap.FTP_PASSWORD = "abc@abc.com";
                }
                else
                {
                    // Splitting on the first colon only turns "user:pa:ss" into user "user" and
                    // password "pa:ss"; user info without a colon gives one element and leaves
                    // both FTP credential fields unset.
                    string[] user_pass = userInfo.Split(new char[] { ':' }, 2);
                    if (user_pass.Length == 2)
                    {
                        ap.FTP_USER = user_pass[0];
                        ap.FTP_PASSWORD = user_pass[1];
                    }
                }
            }
            else
            {
                // Every non-FTP scheme, http included, lands here and is treated as a local
                // directory named by the URL exactly as written.
                ap.ActiveProtocolEnum = AccessPointProtocol.LOCAL;
                ap.FILE_DIRECTORY = uri.OriginalString;
            }

            return new AccessPointManager(ap);
        }

        public string[] ListFolderContents(string url, string mask)
        {
            AccessPointManager apm = CreateAccessPointManagerFromUrl(url);
            List<string> list = apm.GetFiles(mask);
            return list.ToArray();
        }

        public void Download(string url, string fileName, string localUrl)
        {
            string localDirectory = localUrl;
            string localFilePath = Path.Combine(localDirectory, fileName);

            AccessPointManager apm_from = CreateAccessPointManagerFromUrl(url);
            // Fetches the remote file into localUrl under the same file name.
            apm_from.Receive(fileName, localFilePath, false);

            if (File.Exists(localFilePath))
            {
                // Clears attributes such as read-only on the received copy so it can later be
                // overwritten or deleted; skipped when the receive produced no file.
                File.SetAttributes(localFilePath, FileAttributes.Normal);
            }

            // The local copy is then pushed through a second manager built from localUrl, which
            // must itself parse as an absolute URI.
            AccessPointManager apm_to = CreateAccessPointManagerFromUrl(localUrl);
            apm_to.Send(localFilePath, fileName, false);
        }

        public long Send(string url, string localFilePath)
        {
            AccessPointManager apm = CreateAccessPointManagerFromUrl(url);
            apm.Send(localFilePath, Path.GetFileName(localFilePath));

            // The returned size is read from the local file after the send, not reported by the
            // transfer.
            return new FileInfo(localFilePath).Length;
        }

        public void DeleteRemoteFile(string url, string fileName)
        {
            AccessPointManager apm = CreateAccessPointManagerFromUrl(url);
            apm.Delete(fileName);
        }

        public void CreateRemoteFolder(string url, string folderName)
        {
            AccessPointManager apm = CreateAccessPointManagerFromUrl(url);
            // The manager receives the URL again together with the folder name.
            apm.CreateRemoteFolder(url, folderName);
        }
    }
}
