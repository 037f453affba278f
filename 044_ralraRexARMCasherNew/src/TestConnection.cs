/*
 * Periodically checks the database link and the update state, and offers to go back online when
 * the link has returned. Test first runs a trivial query. It then checks whether a host update is
 * in progress, and then whether the local database version lags behind the update host. Only if
 * all of these pass and the app is offline does it show the go-online prompt. Every failure goes
 * to one of two catch blocks, which adjust the connection mode or the on-screen message and then
 * log it. UpdateRequired and AvailableVersionList are shared static state filled by
 * CheckUpdateRequired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;
using ralraRex.CommonEx.UpdatePlan;
using ralraRex.Hosts;
using ralraRex.MetaData.Server;
using System.Windows.Forms;
using ralraRex.ARMCasher;

namespace ralraRex.ARMCasherNew
{
    public class TestConnection
    {
        /// <summary>
        /// Once true it stays true, so later reads skip the host query; only Test's
        /// update-in-progress handler clears it.
        /// </summary>
        private static bool _updateRequired;
        public static bool UpdateRequired
        {
            get
            {
                // While the flag is false, every read queries the host again, and that query can
                // throw to the caller.
                if (!_updateRequired)
                {
                    CheckUpdateRequired();
                }
                return _updateRequired;
            }
            private set
            {
                _updateRequired = value;
            }
        }
        /// <summary>
        /// Null until the first CheckUpdateRequired call.
        /// </summary>
        public static List<DatedVersionNumber2> AvailableVersionList { get; private set; }
        /// <summary>
        /// timer is used only by the second callback, which stops it if it is an enabled Timer;
        /// null or any other type is ignored.
        /// </summary>
        public static void Test(object timer)
        { 
            try
            {
                DataService_BL service = MultiServerBL.GetDataService(ServerType.prinoTo2);
                service.Execute("SELECT 1");
                // This runs before the UpdateRequired read, so no version query is made while an
                // update is in progress.
                if (GlobalFlag_BL.Instatnce.CheckLocked(GlobalFlagType.UpdateHost_IsInProgress))
                {
                    throw new UpdateInProgressException();
                }
                if (UpdateRequired)
                {
                    throw new RestartToUpdateRequiredException();
                }
                if (DBUtils.IsOffline)
                {
                    ConnectionStateInformer.ShowOnlineMessage(() =>
                    {
                        MultiServerBL.BringOnline();
                        BusinessLogicEvents.Instance.OnSyncAfterSetOnline(null, null);
                    },
                        () =>
                        {
                            var tm = timer as Timer;
                            if (tm != null && tm.Enabled)
                            {
                                tm.Stop();
                            }
                        }
                    );
                }
            }
            catch (UpdateInProgressException ex)
            {
                // The app is switched to disconnected mode unless it is half-online or the update
                // host client is connected.
                if (MultiServerBL.OnlineState != OnlineState.HalfOnline && !ARMCasherLicensedUpdateHostClient2.Instance.Connected)
                {
                    MultiServerBL.SetDisconnectedMode();
                }
                ARMLogger.Info(ex.Message);
                // Cleared so the next read checks the versions again.
                UpdateRequired = false;
            }
            catch (Exception ex)
            {
                // The offline message is shown only when the online state is on screen, so
                // repeated failures do not show it again.
                if (DBUtils.IsOffline && ConnectionStateInformer.StateShowed == EStateShowed.OnLine)
                {
                    ConnectionStateInformer.ShowOfflineMessage();
                }
                ARMLogger.ErrorException("Ошибка проверки соединения с БД еФарма2.", ex);
            }            
        }

        public static void CheckUpdateRequired()
        {
            if (_updateRequired)
            {
                return;
            }
            var hostClient = ARMCasherLicensedUpdateHostClient2.Instance;
            // Local version rows are wrapped as DatedVersionNumber2 so the host's version can diff
            // against them.
            var local = VersionFile.CreateFrom(DbVersion_BL.Instance.LoadItems()
                .Select(e => new DatedVersionNumber2Adapter(e)).ToArray());
            var remote = hostClient.Version;
            AvailableVersionList = remote.GetDiffVersions(local);
            UpdateRequired = AvailableVersionList.Count > 0;
        }
    }
    /// <summary>
    /// Rebuilds the version from its string form, keeping the same date.
    /// </summary>
    public class DatedVersionNumber2Adapter : DatedVersionNumber2
    {
        public DatedVersionNumber2Adapter(IDatedVersionNumber ver) : base(new VersionNumber2(ver.Version.ToString()), ver.VersionDate) { }
    }
}
