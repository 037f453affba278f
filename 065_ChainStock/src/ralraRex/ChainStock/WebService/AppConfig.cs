/*
 * The ConnectionString app setting is read once, in the static constructor, and exposed read-only
 * afterwards.
 */
using System.Configuration;

namespace ralraRex.ChainStock.WebService
{
    static class AppConfig
    {
        public static string ConnectionString { get; private set; }

        static AppConfig()
        {
            ConnectionString = ConfigurationManager.AppSettings["ConnectionString"];
        }
    }
}
