/*
 * Holds update server settings loaded from an app settings store under fixed keys. Numbers are
 * kept exactly as parsed, and the getters substitute defaults when a number is out of range. Each
 * flag is true whenever its key has any value. Because the constructor is private, code outside
 * the class can get an instance only through Read.
 */
using System;
using System.IO;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Marked serializable so that instances can be copied by value across remoting calls.
    /// </summary>
    [Serializable]
    public class UpdateServerConfig
    {
        string _backupDbDir;
        string _connectionString;
        int _serverPort;
        int _skladApiPort;
        int _updatePlanCheckIntervalMinutes;
        string _updatesDir;

        private UpdateServerConfig() { }

        /// <summary>
        /// The stored interval is used only when it is strictly between 0 and 240. Anything else
        /// falls back to 60: for example, 30 gives 30, while 0 or 240 give 60.
        /// </summary>
        public int UpdatePlanCheckIntervalMinutes
        {
            get
            {
                if (this._updatePlanCheckIntervalMinutes > 0 && this._updatePlanCheckIntervalMinutes < 240)
                    return this._updatePlanCheckIntervalMinutes;
                return 60;
            }
        }


        public string UpdatesDir
        {
            get { return _updatesDir; }
            set { _updatesDir = value; }
        }

        /// <summary>
        /// Appends the Updates2 subfolder to UpdatesDir and throws when UpdatesDir is null or
        /// empty, so this path depends on LocalUrl being set.
        /// </summary>
        public string PreparedUpdatesDir
        {
            get
            {
                if (String.IsNullOrEmpty(UpdatesDir))
                    throw new Exception("Не задана папка для обновлений");
                return Path.Combine(UpdatesDir, "Updates2");
            }
        }

        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        public string BackupDbDir
        {
            get { return _backupDbDir; }
            set { _backupDbDir = value; }
        }

        /// <summary>
        /// A stored value of 0 or below falls back to 666.
        /// </summary>
        public int ServerPort
        {
            get
            {
                if (_serverPort <= 0)
                    return 666;
                return _serverPort;
            }
        }

        /// <summary>
        /// Set when the store returns a non-null value for IHATEBACKUPS, whatever its text.
        /// </summary>
        public bool NeverBackup { get; private set; }

        /// <summary>
        /// Uses the same rule as ServerPort, with 667 as the fallback.
        /// </summary>
        public int SkladApiPort
        {
            get
            {
                if (_skladApiPort <= 0)
                    return 667;
                return _skladApiPort;
            }
        }

        /// <summary>
        /// NoSkladApi and RunSkladAPI are read independently, so nothing here stops both from being
        /// true.
        /// </summary>
        public bool NoSkladApi { get; private set; }

        public bool RunSkladAPI { get; private set; }

        /// <summary>
        /// Numbers are stored raw after Utils.GetInt parsing and defaults are applied only by the
        /// getters, so a stored zero still reads back as the default.
        /// </summary>
        public static UpdateServerConfig Read(Hosts.IAppSettings manager)
        {
            return new UpdateServerConfig
                {
                    _updatesDir = manager.GetValue("LocalUrl"), 
                    _connectionString = manager.GetValue("ConnectionString"),
                    _backupDbDir = manager.GetValue("BackupDbFolder"),
                    _serverPort = MetaData.Core.Utils.GetInt(manager.GetValue("ServerPort")),
                    NeverBackup = manager.GetValue("IHATEBACKUPS") != null,
                    _skladApiPort = MetaData.Core.Utils.GetInt(manager.GetValue("SkladApiPort")),
                    NoSkladApi =  manager.GetValue("NOSKLADAPI") != null,
                    RunSkladAPI = manager.GetValue("RUNSKLADAPI") != null,
                    _updatePlanCheckIntervalMinutes = MetaData.Core.Utils.GetInt(manager.GetValue("UpdatePlanCheckIntervalMinutes"))
                };
        }

        /// <summary>
        /// Writes only these three keys. The ports, the interval and the flags are never written,
        /// so their stored values stay as they were.
        /// </summary>
        public static void Write(Hosts.IAppSettings manager, UpdateServerConfig config)
        {
            manager.SetValue("LocalUrl", config._updatesDir);
            manager.SetValue("ConnectionString", config._connectionString);
            manager.SetValue("BackupDbFolder", config._backupDbDir);

        }


    }
}
