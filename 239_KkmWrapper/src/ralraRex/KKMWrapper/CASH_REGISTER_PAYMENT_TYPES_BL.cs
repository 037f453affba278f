/*
 * Reads the payment types of one cash register driver from a SQL Server database through ADO.NET.
 * The parameterless constructor takes the local connection string from AppConfigManager, and the
 * other constructor accepts any connection string. Each List call opens its own connection, runs
 * one parameterized query and closes the connection, so an instance holds no open resources
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.ARMCommon.Config;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Виды оплаты, заведённые в ККМ, из локальной БД кассы (таблица CASH_REGISTER_PAYMENT_TYPES,
    /// которую программа получает синхронизацией с сервером). Виды оплаты заводятся для драйвера:
    /// DRIVER_NAME — имя сборки (или путь к dll) драйвера ККМ.
    /// </summary>
    public class CASH_REGISTER_PAYMENT_TYPES_BL
    {
        private const string ListSql =
            "SELECT NAME, EXTERNAL_ID FROM CASH_REGISTER_PAYMENT_TYPES WHERE DRIVER_NAME = @DRIVER_NAME ORDER BY EXTERNAL_ID";

        private readonly string _connectionString;

        public CASH_REGISTER_PAYMENT_TYPES_BL()
            : this(AppConfigManager.LocalConnectionString)
        {
        }

        public CASH_REGISTER_PAYMENT_TYPES_BL(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Виды оплаты драйвера kkmDriverName.
        /// </summary>
        public List<CASH_REGISTER_PAYMENT_TYPES> List(string kkmDriverName)
        {
            List<CASH_REGISTER_PAYMENT_TYPES> result = new List<CASH_REGISTER_PAYMENT_TYPES>();
            using (SqlConnection connection = new SqlConnection(_connectionString))
            {
                connection.Open();
                using (SqlCommand command = new SqlCommand(ListSql, connection))
                {
                    // A null driver name is sent as DBNull; compared with =, it matches no rows
                    // under SQL Server's default null handling.
                    command.Parameters.Add("@DRIVER_NAME", SqlDbType.NVarChar).Value = (object)kkmDriverName ?? DBNull.Value;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // NULL columns become null strings. EXTERNAL_ID is turned into a
                            // string whatever its column type, and rows keep the order set by the
                            // database's ORDER BY EXTERNAL_ID.
                            result.Add(new CASH_REGISTER_PAYMENT_TYPES
                            {
                                NAME = reader.IsDBNull(0) ? null : reader.GetString(0),
                                EXTERNAL_ID = reader.IsDBNull(1) ? null : Convert.ToString(reader.GetValue(1))
                            });
                        }
                    }
                }
            }
            // Empty, never null, when no rows match.
            return result;
        }
    }
}
