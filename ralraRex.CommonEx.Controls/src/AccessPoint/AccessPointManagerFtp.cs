/*
 * Implements the access point operations on an FTP server through FTPClientByFluent, with paths
 * built under FTP_DIRECTORY by RemotePath. The Client property creates the client lazily. Each
 * operation calls Done in its finally block, which disposes the client after every call unless
 * StartSession was called first. Between StartSession and EndSession one connection serves all
 * calls, and EndSession releases it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ralraRex.Communication;

namespace ralraRex.CommonEx.AccessPoint
{
    /// <summary>
    /// Точка доступа на FTP-сервере (клиент FTP из ralraRex.Communication).
    /// </summary>
    public class AccessPointManagerFtp : AccessPointManager
    {
        private FTPClientByFluent client;
        /// <summary>
        /// True between StartSession and EndSession; while it is set, Done keeps the client open.
        /// </summary>
        private bool session;

        public AccessPointManagerFtp(ACCESS_POINT accessPoint)
            : base(accessPoint, true)
        {
        }

        private string Root
        {
            get { return string.IsNullOrEmpty(AccessPoint.FTP_DIRECTORY) ? "/" : AccessPoint.FTP_DIRECTORY; }
        }

        /// <summary>
        /// An absolute name wins; otherwise a relative folder goes under Root and the name under
        /// the folder. With Root /out, (in, a.xml) gives /out/in/a.xml, (/x, a.xml) gives /x/a.xml,
        /// (null, /b.xml) gives /b.xml and (null, null) gives /out.
        /// </summary>
        private string RemotePath(string folder, string name)
        {
            if (!string.IsNullOrEmpty(name) && name.StartsWith("/"))
                return name;
            string path = string.IsNullOrEmpty(folder) ? Root : (folder.StartsWith("/") ? folder : Root.TrimEnd('/') + "/" + folder);
            return string.IsNullOrEmpty(name) ? path : path.TrimEnd('/') + "/" + name;
        }

        private FTPClientByFluent Client
        {
            get
            {
                // Port 0 means the standard FTP port 21; the proxy comes from GetProxy, where null
                // means a direct connection.
                if (client == null)
                    client = FTPClientByFluent.Create(AccessPoint.FTP_SERVER, AccessPoint.FTP_SERVER_PORT > 0 ? AccessPoint.FTP_SERVER_PORT : 21,
                        AccessPoint.FTP_USER, AccessPoint.FTP_PASSWORD, AccessPoint.GetProxy());
                return client;
            }
        }

        /// <summary>
        /// Вне сеанса соединение закрывается после каждой операции.
        /// </summary>
        private void Done()
        {
            // Clearing the field makes the next operation create a fresh connection through
            // Client.
            if (!session && client != null)
            {
                client.Dispose();
                client = null;
            }
        }

        public override void StartSession()
        {
            session = true;
        }

        public override void EndSession()
        {
            session = false;
            Done();
        }

        public override void Send(string localFile, string remoteFolder, string remoteName)
        {
            try
            {
                // The target folder is created before the upload so that a relative subfolder
                // under Root can receive the file.
                if (!string.IsNullOrEmpty(remoteFolder))
                    Client.MkDir(RemotePath(remoteFolder, null));
                using (FileStream stream = File.OpenRead(localFile))
                    Client.SendStream(stream, RemotePath(remoteFolder, remoteName ?? Path.GetFileName(localFile)));
            }
            finally
            {
                Done();
            }
        }

        public override void Receive(string remoteName, string localFile)
        {
            try
            {
                // An existing local file is removed before the download is written in its place.
                if (File.Exists(localFile))
                    File.Delete(localFile);
                Client.GetFile(RemotePath(null, remoteName), localFile, 0);
            }
            finally
            {
                Done();
            }
        }

        public override void Delete(string remoteName)
        {
            try
            {
                Client.DelFile(RemotePath(null, remoteName));
            }
            finally
            {
                Done();
            }
        }

        public override bool Exists(string remoteName)
        {
            try
            {
                // Only the file name part is looked up, and always in Root, so in/a.xml counts as
                // existing when a.xml is in Root.
                string name = Path.GetFileName(remoteName);
                return Client.DirByMask(Root, name, FtpItems.Files).Any();
            }
            finally
            {
                Done();
            }
        }

        public override List<string> GetFiles(string mask)
        {
            try
            {
                // An empty mask lists all files.
                return Client.DirByMask(Root, string.IsNullOrEmpty(mask) ? "*" : mask, FtpItems.Files);
            }
            finally
            {
                Done();
            }
        }

        public override List<string> GetDirectories()
        {
            try
            {
                return Client.DirByMask(Root, "*", FtpItems.Directories);
            }
            finally
            {
                Done();
            }
        }

        public override void CreateRemoteFolder(string root, string name)
        {
            try
            {
                Client.MkDir(RemotePath(root, name));
            }
            finally
            {
                Done();
            }
        }
    }
}
