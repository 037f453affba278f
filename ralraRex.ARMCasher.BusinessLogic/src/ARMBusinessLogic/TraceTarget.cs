/*
 * NLog target that writes each log event as one row of ARM_TRACE: the event time, the level name,
 * the cash register id from AppConfigManager and the message rendered through the target's Layout.
 * Each Write opens and closes its own SqlConnection, so nothing is kept between events.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using NLog;
using NLog.Targets;
using ralraRex.ARMCommon.Config;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Цель NLog "TraceDb": трассировка работы кассы в таблицу ARM_TRACE локальной БД (время,
    /// уровень, касса, текст по Layout цели).
    /// </summary>
    [Target("TraceDb")]
    public class TraceTarget : TargetWithLayout
    {
        private const string InsertSql =
            "INSERT INTO ARM_TRACE (DATE, LEVEL, ID_CASH_REGISTER, MESSAGE) VALUES (@DATE, @LEVEL, @ID_CASH_REGISTER, @MESSAGE)";

        /// <summary>Строка подключения; пусто — локальная БД кассы.</summary>
        public string ConnectionString { get; set; }

        protected override void Write(LogEventInfo logEvent)
        {
            // An unset or empty ConnectionString falls back to the local cash-register database,
            // read from AppConfigManager on every write.
            string connectionString = string.IsNullOrEmpty(ConnectionString) ? AppConfigManager.LocalConnectionString : ConnectionString;
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand command = new SqlCommand(InsertSql, connection))
            {
                command.Parameters.Add("@DATE", SqlDbType.DateTime).Value = logEvent.TimeStamp;
                command.Parameters.Add("@LEVEL", SqlDbType.NVarChar, 16).Value = logEvent.Level.Name;
                command.Parameters.Add("@ID_CASH_REGISTER", SqlDbType.BigInt).Value = AppConfigManager.IdCashRegister;
                // A null rendering is stored as DBNull rather than as an empty string.
                command.Parameters.Add("@MESSAGE", SqlDbType.NVarChar).Value = (object)RenderLogEvent(Layout, logEvent) ?? DBNull.Value;
                connection.Open();
                // Database errors are not caught here, so they propagate out of Write.
                command.ExecuteNonQuery();
            }
        }
    }
}
