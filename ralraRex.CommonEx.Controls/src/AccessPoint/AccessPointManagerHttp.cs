/*
 * Implements the access point operations over HTTP, building each file's URL from HTTP_ADDRESS, an
 * optional folder and the escaped file name. Uploads use WebClient with PUT and downloads use GET.
 * Removal uses a DELETE request and the existence test a HEAD request. Every call makes a new
 * client or request, so no session state is kept. Listing files or directories and creating
 * folders throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace ralraRex.CommonEx.AccessPoint
{
    /// <summary>
    /// Точка доступа по адресу HTTP: файлы кладутся запросом PUT и берутся запросом GET по адресу
    /// точки с именем файла. Списка файлов HTTP не даёт.
    /// </summary>
    public class AccessPointManagerHttp : AccessPointManager
    {
        public AccessPointManagerHttp(ACCESS_POINT accessPoint)
            : base(accessPoint, true)
        {
        }

        private Uri Address(string folder, string name)
        {
            string baseAddress = (AccessPoint.HTTP_ADDRESS ?? string.Empty).TrimEnd('/') + "/";
            if (!string.IsNullOrEmpty(folder))
                baseAddress += folder.Trim('/') + "/";
            // EscapeDataString also escapes spaces and slashes, so a b.xml becomes a%20b.xml and a
            // name always stays a single path segment.
            return new Uri(new Uri(baseAddress), Uri.EscapeDataString(name ?? string.Empty));
        }

        private WebClient CreateClient()
        {
            WebClient client = new WebClient();
            // A proxy is set whenever PROXY_SERVER is filled, PROXY_TYPE is not consulted, and
            // port 0 becomes 8080.
            if (!string.IsNullOrEmpty(AccessPoint.PROXY_SERVER))
            {
                WebProxy proxy = new WebProxy(AccessPoint.PROXY_SERVER, AccessPoint.PROXY_SERVER_PORT > 0 ? AccessPoint.PROXY_SERVER_PORT : 8080);
                if (!string.IsNullOrEmpty(AccessPoint.PROXY_USER))
                    proxy.Credentials = new NetworkCredential(AccessPoint.PROXY_USER, AccessPoint.PROXY_PASSWORD);
                client.Proxy = proxy;
            }
            return client;
        }

        public override void StartSession()
        {
        }

        public override void EndSession()
        {
        }

        public override void Send(string localFile, string remoteFolder, string remoteName)
        {
            using (WebClient client = CreateClient())
                client.UploadFile(Address(remoteFolder, remoteName ?? Path.GetFileName(localFile)), "PUT", localFile);
        }

        public override void Receive(string remoteName, string localFile)
        {
            using (WebClient client = CreateClient())
                client.DownloadFile(Address(null, remoteName), localFile);
        }

        public override void Delete(string remoteName)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Address(null, remoteName));
            request.Method = "DELETE";
            // GetResponse throws WebException on an error status, so a failed delete surfaces as
            // an exception; the using only releases the response.
            using (request.GetResponse())
            {
            }
        }

        public override bool Exists(string remoteName)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Address(null, remoteName));
            request.Method = "HEAD";
            try
            {
                // Only 200 counts as present; another success status returns false.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    return response.StatusCode == HttpStatusCode.OK;
            }
            catch (WebException ex)
            {
                HttpWebResponse response = ex.Response as HttpWebResponse;
                // 404 means the file is absent; any other failure, including one with no response
                // at all, is rethrown unchanged.
                if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                    return false;
                throw;
            }
        }

        public override List<string> GetFiles(string mask)
        {
            throw new NotSupportedException(string.Format("Точка доступа {0} (HTTP) не даёт списка файлов", AccessPoint.MNEMOCODE));
        }

        public override List<string> GetDirectories()
        {
            throw new NotSupportedException(string.Format("Точка доступа {0} (HTTP) не даёт списка каталогов", AccessPoint.MNEMOCODE));
        }

        public override void CreateRemoteFolder(string root, string name)
        {
            throw new NotSupportedException(string.Format("Точка доступа {0} (HTTP) не создаёт каталогов", AccessPoint.MNEMOCODE));
        }
    }
}
