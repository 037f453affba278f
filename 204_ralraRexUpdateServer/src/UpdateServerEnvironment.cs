/*
 * Remotable implementation of the server environment in which each property goes to its backing
 * store or service on every access. The configuration is rebuilt from app settings on each get.
 * Replication and database version queries go through the script runner using the connection
 * string taken from that configuration. Setting the configuration writes it back and then sends a
 * ConfigReset notification.
 */
using System;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;
using ralraRex.ServerScriptUtils;
using ralraRex.UpdateServer.Common;

namespace ralraRex.UpdateServer
{
    public class UpdateServerEnvironment : MarshalByRefObject, IUpdateServerEnvironment
    {
        private readonly VersionFileStore _versionFileStore;
        private readonly DependencyFileStore _dependencyFileStore;
        private readonly NotificationService _notificationService;
        private readonly ScriptRunner _scriptRunner;
        private readonly IAppSettings _appSettingsManager;

        public UpdateServerEnvironment(NotificationService notificationService)
        {
            _notificationService = notificationService;
            // Version files are kept under DirUtils.LocalDir, which is resolved once at
            // construction.
            _versionFileStore = new VersionFileStore(DirUtils.LocalDir);
            _dependencyFileStore = new DependencyFileStore();
            _appSettingsManager = new ConfigurationAppSettings();
            _scriptRunner = new ScriptRunner();
        }

        public UpdateServerConfig UpdateServerConfig
        {
            get
            {
                // Returns a new object on each get, so edits to a returned instance are lost
                // unless it is assigned back through the setter.
                return UpdateServerConfig.Read(_appSettingsManager);
            }
            set
            {
                UpdateServerConfig.Write(_appSettingsManager, value);
                // Sent after the write so that any listener which reloads the configuration finds
                // the new values already stored.
                _notificationService.AsyncNotify(new ServerNotifyEventArgs(ServerNotifyEvent.ConfigReset));
            }
        }


        public VersionFile VersionFile
        {
            get
            {
                return _versionFileStore.Get();
            }
        }

        public DependencyFile DependencyFile
        {
            get
            {
                return _dependencyFileStore.Get();
            }
        }

        public bool HasReplication
        {
            get
            {
                // Rereads the whole configuration just to obtain the connection string before
                // querying the script runner.
                return _scriptRunner.HasReplication(this.UpdateServerConfig.ConnectionString);
            }
        }

        public int LatestReportArchiveNumber
        {
            get
            {   
                return Utils.GetInt(_appSettingsManager.GetValue("LatestReportArchiveNumber"));
            }
            set
            {
                // The "0" format writes plain integer digits with no separators, so 1234 is stored
                // as 1234 and GetInt can read it back.
                _appSettingsManager.SetValue("LatestReportArchiveNumber", value.ToString("0"));
            }
        }

        public VersionFile DbVersion
        {
            get
            {
                return _scriptRunner.DbVersion(this.UpdateServerConfig.ConnectionString);
            }
        }

        /// <summary>
        /// Returning null gives the remoted object an infinite lease, so its lifetime is not cut
        /// short while proxies refer to it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void DependencyFileReplaceEntry(DependencyEntry entry)
        {
            _dependencyFileStore.ReplaceEntry(entry);
        }
    }
}
