/*
 * Reads the connection string and host from appSettings on first use and keeps them in static
 * fields, so later reads skip the configuration lookup.
 */
using System.Configuration;

namespace ralraRex.Export
{
    public static class AppConfig
    {
        private static string _connectionString;
        private static string _host;

        public static string ConnectionString
        {
            // A missing key yields null, which ?? never stores, so the lookup repeats on every
            // access.
            get { return _connectionString ?? (_connectionString = GetConnectionString()); }
        }

        public static string Host
        {
            get { return _host ?? (_host = GetHost()); }
        }

        private static string GetConnectionString()
        {
            return ConfigurationManager.AppSettings["ConnectionString"];
        }

        private static string GetHost()
        {
            return ConfigurationManager.AppSettings["host"];
        }
    }
}
