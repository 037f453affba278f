/*
 * Exposes server settings from appSettings through a shared instance; the backup root directory is
 * read again on every access.
 */
using System;
using System.Configuration;

namespace ralraRex.Server.Core
{
    public class ServerConfig
    {
        private static ServerConfig _instance = new ServerConfig();
        private static object _lock = new object();

        public ServerConfig()
        {
        }

        #region Get&Set

        public static ServerConfig Instance
        {
            get
            {
                // The lock makes the null check and the creation atomic across threads.
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new ServerConfig();
                    }

                    return _instance;
                }
            }
        }

        public string BackupRootDirectory
        {
            get 
            {
                string dir = ConfigurationManager.AppSettings["BackupRootDirectory"];
                if (dir == null)
                {
                    return null;
                }

                // Ensures a trailing backslash, so a configured C:\bk comes back as C:\bk\, while
                // a missing key gives null.
                if (!dir.EndsWith("\\"))
                {
                    dir += "\\";
                }

                return dir;
            }
        }

        #endregion
    }
}
