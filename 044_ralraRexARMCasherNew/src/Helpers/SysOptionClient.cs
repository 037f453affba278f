/*
 * Reads a single SYS_OPTION value by code, opening a new connection for each call.
 * TryGetValueAsBool turns that value into a flag.
 */
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.CommonEx;
using ralraRex.MetaData;

namespace ralraRex.ARMCasherNew.Helpers
{
    public class SysOptionClient
    {
        private const string Sql = "SELECT TOP 1 VALUE FROM SYS_OPTION WHERE CODE = @Code";

        public string GetValue(string code)
        {
            string value;
            using (var connection = new SqlConnection(MultiServerBL.ClientConnectionString))
            {
                connection.OpenConnection();

                // Because of TOP 1 there is at most one row, and SingleOrDefault gives null when
                // there is none.
                value = connection.Query<string>(Sql, new {Code = code}).SingleOrDefault();
            }

            return value;
        }

        public bool TryGetValueAsBool(string code, out bool valueAsBool)
        {
            valueAsBool = false;

            string value = GetValue(code);
            
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            // Only "1" becomes true. Any other non-empty value, such as "0" or "true", gives
            // false, but the method still returns true.
            valueAsBool = value == "1";

            return true;
        }
    }
}
