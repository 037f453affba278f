using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.MetaData.ReplicationInfo
{
    /// <summary>
    /// Настройки репликации этой базы.
    /// </summary>
    public static class ReplicationInfo
    {
        /// <summary>Эта база - центральный офис сети.</summary>
        public static bool IsReplConfigSelfIsCenter()
        {
            return Utils.GetBool(new DataService_BL().ExecuteScalar("SELECT DBO.REPL_REPL_CONFIG_SELF_IS_CENTER()"));
        }

        /// <summary>Включена ли репликационная сеть (системная опция).</summary>
        public static bool IsUseReplicationNetwork()
        {
            return Utils.GetBool(new DataService_BL().ExecuteScalar("SELECT DBO.FN_GET_SYS_OPTION_USE_REPLICATION_NETWORK()"));
        }

        /// <summary>Работа с чужими сетями доступна: сеть включена и лицензия сетевая.</summary>
        public static bool IsReplicationNetworkPluginEnabled()
        {
            License license = LicenseChecker.License;
            return license != null && license.IsNetwork && IsUseReplicationNetwork();
        }
    }
}
