/*
 * Finds replication sessions left in an error state and writes them to text files.
 * GetInfoIntoFileName loads this node's config, writes one report with all error sessions and, if
 * any are older than the configured day limit, a second report with just those. Both files share
 * one timestamp and go to the configured folder or the temp folder. The returned info carries the
 * flags and file names, which stay unset when nothing is found.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using ralraRex.MetaData.Server;
using ralraRex.Replication;
using ReplicationLib.ReplConfig;

namespace ReplicationLib.Client
{
    /// <summary>
    /// Проверка сессий репликации на ошибки: сессии в состоянии ошибки (SENT_ERR, RESP_ERR,
    /// IMP_ERR) сводятся в текстовый отчёт по партнёрам; ошибки старше CRITICAL_ERROR_DAYS
    /// дней - ещё и в отчёт о критических ошибках.
    /// </summary>
    public class ReplicationCheckSessionError
    {
        /// <summary>
        /// The LEFT JOINs keep sessions whose partner has no config row, with a null code. NOLOCK
        /// reads without shared locks, and rows come oldest first.
        /// </summary>
        private const string SQL_ERROR_SESSIONS = @"
SELECT
    Info = RS.SESSION_STATE,
    RS.ID_REPLICATION_SESSION,
    CREATED = RS.CREATED_DATE,
    RS.DIRECTION,
    RS.REPLICATION_MODEL,
    [FROM] = RC_FROM.GLOBAL_CODE,
    [TO] = RC_TO.GLOBAL_CODE,
    SESSION_NUMBER = CONVERT(VARCHAR(20), RS.SESSION_NUMBER)
FROM dbo.REPLICATION_SESSION RS (NOLOCK)
    LEFT JOIN dbo.REPLICATION_CONFIG RC_FROM (NOLOCK) ON RC_FROM.ID_CONTRACTOR_GLOBAL = RS.ID_CONTRACTOR_FROM_GLOBAL
    LEFT JOIN dbo.REPLICATION_CONFIG RC_TO (NOLOCK) ON RC_TO.ID_CONTRACTOR_GLOBAL = RS.ID_CONTRACTOR_TO_GLOBAL
WHERE RS.SESSION_STATE IN (@SENT_ERR, @RESP_ERR, @IMP_ERR)
ORDER BY RS.CREATED_DATE";

        public ReplicationSessionErrorsInfo GetInfoIntoFileName()
        {
            REPLICATION_CONFIG self = new REPLICATION_CONFIG_BL().LoadSelf();
            ReplicationSessionErrorsInfo info = new ReplicationSessionErrorsInfo();
            info.Settings = self.ErrorSettings;

            List<CHECK_SESSION_ERROR_ITEM> items = LoadErrorSessions();
            // On an early return HasCriticalErrors keeps its default and no file is created.
            info.HasErrors = items.Count > 0;
            if (!info.HasErrors)
                return info;

            string folder = ReportFolder(info.Settings);
            // One stamp for both files lets the pair be matched; because it has one-second
            // resolution, two runs in the same second overwrite each other's files.
            string stamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            info.ErrorsFileName = Path.Combine(folder, string.Format("ReplErrors_{0}_{1}.txt", self.GLOBAL_CODE, stamp));
            WriteReport(info.ErrorsFileName, self.GLOBAL_CODE, items);

            // With CRITICAL_ERROR_DAYS 3 and now at day 10 12:00, the cutoff is day 7 12:00: a
            // session created at day 7 11:00 is critical and one at 13:00 is not.
            DateTime criticalDate = DateTime.Now.AddDays(-info.Settings.CRITICAL_ERROR_DAYS);
            List<CHECK_SESSION_ERROR_ITEM> critical = items.Where(x => x.CREATED <= criticalDate).ToList();
            info.HasCriticalErrors = critical.Count > 0;
            if (info.HasCriticalErrors)
            {
                info.CriticalErrorsFileName = Path.Combine(folder, string.Format("ReplCriticalErrors_{0}_{1}.txt", self.GLOBAL_CODE, stamp));
                WriteReport(info.CriticalErrorsFileName, self.GLOBAL_CODE, critical);
            }
            return info;
        }

        private static List<CHECK_SESSION_ERROR_ITEM> LoadErrorSessions()
        {
            DataTable table = new DataTable();
            using (SqlCommand cmd = new SqlCommand(SQL_ERROR_SESSIONS, ReplicationConnection.Connection))
            {
                // States are passed as enum names, so SESSION_STATE must hold those exact names.
                cmd.Parameters.AddWithValue("@SENT_ERR", EReplicationSessionState.SENT_ERR.ToString());
                cmd.Parameters.AddWithValue("@RESP_ERR", EReplicationSessionState.RESP_ERR.ToString());
                cmd.Parameters.AddWithValue("@IMP_ERR", EReplicationSessionState.IMP_ERR.ToString());
                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    adapter.Fill(table);
            }
            // The command is disposed, but the shared ReplicationConnection.Connection is not
            // closed here.
            return new SqlLoader<CHECK_SESSION_ERROR_ITEM>().GetList(table);
        }

        private static string ReportFolder(REPLICATION_ERROR_SETTINGS settings)
        {
            // Falls back to the temp folder when settings are null or the folder is empty or does
            // not exist.
            if (settings != null && !string.IsNullOrEmpty(settings.LOCAL_REPOSITORY_FOLDER) && Directory.Exists(settings.LOCAL_REPOSITORY_FOLDER))
                return settings.LOCAL_REPOSITORY_FOLDER;
            return Path.GetTempPath();
        }

        /// <summary>
        /// Отчёт: по каждому партнёру (получатель выгруженной сессии, отправитель загруженной)
        /// заголовок и строки его сессий.
        /// </summary>
        internal static void WriteReport(string fileName, string selfGlobalCode, List<CHECK_SESSION_ERROR_ITEM> items)
        {
            StringBuilder sb = new StringBuilder();
            // The key is the other side: TO when this node sent the session, FROM otherwise,
            // compared case-insensitively. GroupBy keeps first-appearance order, so partners are
            // listed by their oldest error.
            var groups = items.GroupBy(x => string.Equals(x.FROM, selfGlobalCode, StringComparison.OrdinalIgnoreCase) ? x.TO : x.FROM);
            foreach (var group in groups)
            {
                CHECK_SESSION_ERROR_HEAD head = new CHECK_SESSION_ERROR_HEAD();
                head.Name = group.Key;
                sb.AppendLine(head.ToString());
                sb.AppendLine(CHECK_SESSION_ERROR_ITEM.ToStringHead());
                foreach (CHECK_SESSION_ERROR_ITEM item in group)
                    sb.AppendLine(item.ToString());
                sb.AppendLine();
            }
            // Overwrites any existing file and writes UTF-8 with a byte order mark.
            File.WriteAllText(fileName, sb.ToString(), Encoding.UTF8);
        }
    }
}
