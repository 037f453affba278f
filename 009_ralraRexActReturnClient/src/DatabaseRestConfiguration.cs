/*
 * Fills REST client settings in three steps: base defaults, then credentials taken from the
 * current security context's user, then address and proxy values read as JSON from a database
 * option. The database connection comes from the injected provider.
 */
using System;
using Dapper;
using ralraRex.MetaData;
using ralraRex.Rest.Configurations;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using Newtonsoft.Json;
using System.Data.SqlClient;

namespace ralraRex.ActReturn.Client
{
    public class DatabaseRestConfiguration : EmptyRestConfiguration
    {
        private readonly IConnectionStringProvider _connectionStringProvider;
        /// <summary>
        /// A null provider is rejected here because Load needs it to open the connection.
        /// </summary>
        public DatabaseRestConfiguration(IConnectionStringProvider connectionStringProvider)
            : base()
        {
            if (connectionStringProvider == null)
                throw new ArgumentNullException("connectionStringProvider");

            this._connectionStringProvider = connectionStringProvider;
        }

        public override void Load()
        {
            base.Load();
            this.User = "hashcode";
            this.Password = SecurityContextEx.Context.User.Password_hash;
            using (var conn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                conn.OpenConnection();
                var queryValue = conn.QuerySingleOrDefault<string>("select dbo.FN_SYS_OPTION_VALUE('REST_API_CONFIGURATION')");
                // A null or empty option value leaves the values set by base.Load in place.
                if (!string.IsNullOrEmpty(queryValue))
                {
                    var obj = JsonConvert.DeserializeObject<EmptyRestConfiguration>(queryValue);
                    // Only address and proxy fields are copied, so the credentials set above are
                    // kept.
                    this.BaseAddress = obj.BaseAddress;
                    this.UseProxy = obj.UseProxy;
                    this.ProxyAddress = obj.ProxyAddress;
                    this.ProxyPort = obj.ProxyPort;
                    this.ProxyUser = obj.ProxyUser;
                    this.ProxyPassword = obj.ProxyPassword;
                }
            }

            // Source is set whether or not an option value was found.
            this.Source = "Local Database";
        }
    }
}
