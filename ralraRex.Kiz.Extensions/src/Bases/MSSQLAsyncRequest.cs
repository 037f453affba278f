/*
 * Fluent request over MSSQLCommand: Param, ReturnTypes and ConnectionString store state on the
 * base and return the same instance so calls chain. Each Execute method then opens its own
 * SqlConnection, builds a SqlCommand from that state and disposes both when it finishes.
 * CreateCommand clones the stored parameters, so one request object can be executed several times.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Асинхронный запрос к базе (служба Kz.AsyncDB).
    /// </summary>
    public class MSSQLAsyncRequest : MSSQLCommand
    {
        public MSSQLAsyncRequest(string text, CommandType type) : base(text, type)
        {
        }

        /// <summary>
        /// With no type given, the SqlDbType is inferred from the value, except that an XmlNode is
        /// sent as Xml.
        /// </summary>
        public MSSQLAsyncRequest Param(string name, object value)
        {
            AddParameter(name, value, null);
            return this;
        }

        public MSSQLAsyncRequest Param(string name, object value, SqlDbType type)
        {
            AddParameter(name, value, type);
            return this;
        }

        public MSSQLAsyncRequest ReturnTypes(params Type[] types)
        {
            SetReturnTypes(types);
            return this;
        }

        public MSSQLAsyncRequest ConnectionString(string connectionString)
        {
            SetConnectionString(connectionString);
            return this;
        }

        /// <summary>Выполнить и прочитать все наборы результатов.</summary>
        public async Task<IEnumerable<DataRowEntity>> Execute()
        {
            // Connection is read before the connection opens, so a missing connection string
            // throws GTINException before any network call.
            using (var connection = new SqlConnection(Connection))
            using (var command = CreateCommand(connection))
            {
                await connection.OpenAsync().ConfigureAwait(false);
                using (var reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
                {
                    // Read consumes every result set into a list while the reader is still open,
                    // so the returned rows stay usable after the reader and connection are
                    // disposed.
                    return Read(reader);
                }
            }
        }

        /// <summary>Выполнить без результата; число измененных строк.</summary>
        public async Task<int> ExecuteNonQuery()
        {
            using (var connection = new SqlConnection(Connection))
            using (var command = CreateCommand(connection))
            {
                await connection.OpenAsync().ConfigureAwait(false);
                return await command.ExecuteNonQueryAsync().ConfigureAwait(false);
            }
        }

        /// <summary>Значение первого столбца первой строки.</summary>
        public async Task<T> ExecuteScalar<T>()
        {
            using (var connection = new SqlConnection(Connection))
            using (var command = CreateCommand(connection))
            {
                await connection.OpenAsync().ConfigureAwait(false);
                // The raw scalar is null when the query returns no rows, or DBNull for a NULL
                // value. GTINUtils.As<T> converts either one.
                return GTINUtils.As<T>(await command.ExecuteScalarAsync().ConfigureAwait(false));
            }
        }
    }
}
