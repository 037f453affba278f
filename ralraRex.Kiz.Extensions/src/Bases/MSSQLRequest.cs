/*
 * Builds and runs one synchronous SQL Server call. The configuration methods record parameters,
 * result types and the connection string in the base command, and each returns the same request so
 * calls chain. One of three Execute methods then opens a fresh connection, builds the command from
 * that recorded state and disposes the connection and command when done. All configuration must
 * come before execution, since each Execute reads the base state at the moment it is called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Синхронный запрос к базе (служба Kz.DB).
    /// </summary>
    public class MSSQLRequest : MSSQLCommand
    {
        public MSSQLRequest(string text, CommandType type) : base(text, type)
        {
        }

        public MSSQLRequest Param(string name, object value)
        {
            // This overload passes null where the other passes an explicit SqlDbType.
            AddParameter(name, value, null);
            return this;
        }

        public MSSQLRequest Param(string name, object value, SqlDbType type)
        {
            AddParameter(name, value, type);
            return this;
        }

        public MSSQLRequest ReturnTypes(params Type[] types)
        {
            SetReturnTypes(types);
            return this;
        }

        public MSSQLRequest ConnectionString(string connectionString)
        {
            SetConnectionString(connectionString);
            return this;
        }

        /// <summary>Выполнить и прочитать все наборы результатов.</summary>
        public IEnumerable<DataRowEntity> Execute()
        {
            using (var connection = new SqlConnection(Connection))
            using (var command = CreateCommand(connection))
            {
                // The connection must be open before the command can run.
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    return Read(reader);
                }
            }
        }

        /// <summary>Выполнить без результата; число измененных строк.</summary>
        public int ExecuteNonQuery()
        {
            using (var connection = new SqlConnection(Connection))
            using (var command = CreateCommand(connection))
            {
                connection.Open();
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>Значение первого столбца первой строки.</summary>
        public T ExecuteScalar<T>()
        {
            using (var connection = new SqlConnection(Connection))
            using (var command = CreateCommand(connection))
            {
                connection.Open();
                // ExecuteScalar gives null when there are no rows and DBNull for a NULL value.
                // Either result goes through GTINUtils.As for conversion to T.
                return GTINUtils.As<T>(command.ExecuteScalar());
            }
        }
    }
}
