/*
 * Reads and writes a license-tracking table and queries several database facts through ADO.NET.
 * The constructor stores the connection string and creates the table if absent, so later methods
 * can assume it exists. Each method opens its own SqlConnection, runs one SQL batch, and disposes
 * the connection and command when its using blocks end; no connection is shared between calls.
 * UpdateLicInfo replaces the table contents with a single row, while UpdateIssue and ResetLastDate
 * modify whatever rows exist, so they change nothing until a row has been inserted.
 */
using ralraRex.MetaData.Client;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace ralraRex.Service.BL
{
    /// <summary>
    /// Бизнес-логика проверки лицензий
    /// </summary>
    public class ServiceBL
    {
        /// <summary>
        /// Set once in the constructor and used to open a fresh connection in every method.
        /// </summary>
        private string ConnectionString { get; set; }

        /// <summary>
        /// Создает таблицу, если она еще не создана
        /// </summary>
        private void CreateLicTable()
        {
            // The object_id check makes the batch repeatable: when the table already exists
            // nothing runs, so constructing ServiceBL many times does not fail on an existing
            // table.
            string sql = @"if object_id('dbo.CONTRACTOR_LIC') is null
begin
	create table dbo.CONTRACTOR_LIC (
		LAST_DATE datetime,
		ISSUE int
	)
end";
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="connectionString">Строка подключения к БД</param>
        public ServiceBL(string connectionString)
        {
            this.ConnectionString = connectionString;
            // The DDL runs immediately, so construction needs a reachable database and throws if
            // the connection cannot be opened.
            this.CreateLicTable();
        }

        /// <summary>
        /// Идентификатор текущего пользователя
        /// </summary>
        private static readonly Guid CurrentUserId = SecurityContextEx.USER_GUID;

        /// <summary>
        /// Получает список детализации учета
        /// </summary>
        public IEnumerable<Tuple<DateTime?, Int32?>> GetLicList()
        {
            List<Tuple<DateTime?, Int32?>> RetVal = new List<Tuple<DateTime?, int?>>();
            string sql = @"select
	LAST_DATE,
	ISSUE
from dbo.CONTRACTOR_LIC";
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // NULL columns become empty nullables instead of making GetDateTime or
                        // GetInt32 throw; a row with LAST_DATE set and ISSUE NULL yields (date,
                        // null).
                        RetVal.Add(Tuple.Create(!rdr.IsDBNull(0) ? rdr.GetDateTime(0) : new DateTime?(),
                                                !rdr.IsDBNull(1) ? rdr.GetInt32(1) : new Int32?()));
                    }
                }
            }
            // An empty table gives an empty list; UpdateLicInfo leaves one row, but nothing here
            // limits the count.
            return RetVal;
        }
        /// <summary>
        /// Перезаписывает учетные данные
        /// </summary>
        /// <param name="issue">Заявка в SD</param>
        public void UpdateLicInfo(Int32? issue)
        {
            // Deletes all rows first, then inserts one row stamped with the server's getdate(), so
            // afterwards the table holds only this record. A null issue is written as the SQL
            // literal NULL; issue 42 produces values (getdate(), 42).
            string sql = String.Format(@"delete from dbo.CONTRACTOR_LIC

insert into dbo.CONTRACTOR_LIC (
	LAST_DATE,
	ISSUE)
values (
	getdate(),
	{0})", issue != null ? Convert.ToString(issue.Value) : "NULL");
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Перезаписывает заявку
        /// </summary>
        /// <param name="issue">Заявка в SD</param>
        public void UpdateIssue(int issue)
        {
            // No where clause, so every row is updated; on an empty table nothing changes until
            // UpdateLicInfo has inserted a row.
            string sql = String.Format(@"update dbo.CONTRACTOR_LIC set
    ISSUE = {0}", issue);
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Сбрасывает дату последней обработки
        /// </summary>
        public void ResetLastDate()
        {
            // Moves LAST_DATE of every row to seven days before the server's current time.
            string sql = @"update dbo.CONTRACTOR_LIC set
	LAST_DATE = dateadd(day, -7, getdate())";
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Получает версию БД
        /// </summary>
        /// <returns>Версия БД</returns>
        public string GetCurrentVersion()
        {
            string sql = "select VALUE from dbo.SYS_OPTION where CODE = 'DB_VERSION'";
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                // Convert.ToString turns both a missing DB_VERSION row (null) and a NULL VALUE
                // (DBNull) into an empty string.
                return Convert.ToString(cmd.ExecuteScalar()) ?? String.Empty;
            }
        }
        /// <summary>
        /// Получает IP-адрес MS SQL-сервера
        /// </summary>
        public string GetSQLServerIP()
        {
            // The function can return NULL, for example on a connection not made over TCP, and
            // that comes back as an empty string.
            string sql = "select CONNECTIONPROPERTY('local_net_address')";
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                return Convert.ToString(cmd.ExecuteScalar()) ?? String.Empty;
            }
        }
        /// <summary>
        /// Получает количество активных записей в таблице REPLICATION_CONFIG
        /// </summary>
        public Int32 GetReplConfigActiveRecords()
        {
            string sql = "select count(*) from dbo.REPLICATION_CONFIG where IS_ACTIVE = 1";
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                // count(*) always yields one row, so ExecuteScalar returns a number; zero means no
                // active rows.
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }
        /// <summary>
        /// Получает информацию о собственной фирме
        /// </summary>
        /// <returns>Информация о собственной фирме</returns>
        public IEnumerable<string> GetContractorSelfInfo()
        {
            List<string> RetVal = new List<string>();
            // Each column is wrapped in isnull so GetString never meets NULL; missing values
            // become 'нет'. The name column becomes 'нет' only when NAME is NULL, since a missing
            // prefix or suffix is already replaced by an empty string.
            string sql = @"select
	isnull(isnull(c.NAME_PREFIX, '') + ' ' + c.NAME + ' ' + isnull(c.NAME_SUFFIX, ''), 'нет'),
	isnull(c.FULL_NAME, 'нет'),
	isnull(c.INN, 'нет'),
	isnull(c.KPP, 'нет'),
	isnull(c.LEGAL_PERS_SHORT, 'нет')
    ,isnull(c.KIZ_CODE,'нет')
from dbo.CONTRACTOR c
where c.ID_CONTRACTOR = dbo.FN_CONST_CONTRACTOR_SELF()";
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // Trim removes spaces left by an empty prefix or suffix, so '' + ' ' +
                        // 'Name' + ' ' + '' becomes 'Name'. Six strings are appended per matching
                        // row in query column order, so callers read them by position; no match
                        // gives an empty list.
                        RetVal.Add(rdr.GetString(0).Trim());
                        RetVal.Add(rdr.GetString(1).Trim());
                        RetVal.Add(rdr.GetString(2).Trim());
                        RetVal.Add(rdr.GetString(3).Trim());
                        RetVal.Add(rdr.GetString(4).Trim());
                        RetVal.Add(rdr.GetString(5).Trim());      
                    }
                }
            }
            return RetVal;
        }
        /// <summary>
        /// Получает список установленных патчей
        /// </summary>
        /// <returns>Список установленных патчей</returns>
        public string GetInstalledPatches()
        {
            List<string> RetVal = new List<string>();
            string sql = "select version from dbo.patches";
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                        RetVal.Add(rdr.GetString(0));
                }
            }
            // Versions are joined with ", " in reader order, which the query leaves unordered; no
            // rows give an empty string.
            return String.Join(", ", RetVal);
        }
    }
}
