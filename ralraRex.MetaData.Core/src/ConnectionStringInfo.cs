/*
 * Holds a SQL Server connection string together with its data source and initial catalog, parsed
 * once in the constructor, and shows them as server.database.
 */
using System.Data.SqlClient;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Строка подключения к базе и её части: сервер и база. Показывается как «сервер.база».
    /// </summary>
    public class ConnectionStringInfo
    {
        private readonly string connectionString;
        private readonly string server;
        private readonly string database;

        public ConnectionStringInfo(string connectionString)
        {
            this.connectionString = connectionString;
            // Null or empty input leaves server and database null, so Name becomes just ".". A
            // malformed string makes SqlConnectionStringBuilder throw.
            if (string.IsNullOrEmpty(connectionString))
                return;
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
            server = builder.DataSource;
            database = builder.InitialCatalog;
        }

        public string ConnectionString
        {
            get { return connectionString; }
        }

        public string Server
        {
            get { return server; }
        }

        public string Database
        {
            get { return database; }
        }

        /// <summary>
        /// Название подключения: «сервер.база».
        /// </summary>
        public string Name
        {
            // Null parts format as empty text. Example: Data Source=srv01;Initial Catalog=shop
            // gives "srv01.shop".
            get { return string.Format("{0}.{1}", server, database); }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
