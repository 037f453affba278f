/*
 * Builds the single-instance lock settings for the exchange process from the current AppConfig
 * values on each Create call, so values changed by AppConfig.Refresh take effect on the next call.
 * The lock file sits in ReplicationConfigManager.LocalStorePath. Missing or unparsable values fall
 * back to locking on and a 60-second exit timeout.
 */
using System.IO;

using ralraRex.MetaData.Core;

using ReplicationLib.ClassExtension;

namespace ReplicationLib.ClassUtils
{
    /// <summary>
    /// Класс этот положил отдельным файликом, для простой возможности менять конфигурацию подержки единственного экземпляра обменивателя на лету.
    /// </summary>
    public class SingleLaunchConfig
    {
        private const int BeforeExitTimeOutSecDefault = 60;

        public string FileName { get; private set; }
        public bool IsNeedUseLock { get; private set; }
        public int BeforeExitTimeOutSec { get; private set; }

        public SingleLaunchConfig()
        {
            this.FileName = Path.Combine(ReplicationConfigManager.LocalStorePath, "LOCK_BY_TRANSPORT.INFO");
            this.IsNeedUseLock = UtilsConvert.AsBool(AppConfig.IsNeedUseLock, true);
            // "30" gives 30, "30 byte" also gives 30, and "abc" or null gives 60.
            this.BeforeExitTimeOutSec = UtilsConvert.AsInt32(AppConfig.BeforeExitTimeOutSec, BeforeExitTimeOutSecDefault);
        }

        public static SingleLaunchConfig Create()
        {
            return new SingleLaunchConfig();
        }
    }
}
