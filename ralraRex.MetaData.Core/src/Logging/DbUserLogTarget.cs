using System;
using System.Data;
using System.Data.SqlClient;
using NLog;
using NLog.Targets;

namespace ralraRex.MetaData.Core.Logging
{
    /// <summary>
    /// Цель журнала "DbUserLog": записи журнала программы (действия пользователей) - в журнал
    /// пользователей базы программы (процедура USP_USER_LOG_ADD): компьютер, уровень, текст.
    /// База - та, с которой работает программа (Utils.DataService), если строка подключения не
    /// задана в настройке цели.
    /// </summary>
    [Target("DbUserLog")]
    public class DbUserLogTarget : TargetWithLayout
    {
        /// <summary>Строка подключения; пусто - база программы.</summary>
        public string ConnectionString { get; set; }

        protected override void Write(LogEventInfo logEvent)
        {
            string connectionString = !string.IsNullOrEmpty(ConnectionString)
                ? ConnectionString
                : Utils.DataService == null ? null : Utils.DataService.ConnectionString;
            if (string.IsNullOrEmpty(connectionString))
                return;
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand("USP_USER_LOG_ADD", connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@DATE_LOG", SqlDbType.DateTime)).Value = logEvent.TimeStamp;
                command.Parameters.Add(new SqlParameter("@HOST", SqlDbType.VarChar, 255)).Value = Environment.MachineName;
                command.Parameters.Add(new SqlParameter("@LOG_LEVEL", SqlDbType.VarChar, 10)).Value = logEvent.Level.Name;
                command.Parameters.Add(new SqlParameter("@MESSAGE", SqlDbType.NVarChar, -1)).Value = (object)Layout.Render(logEvent) ?? DBNull.Value;
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
