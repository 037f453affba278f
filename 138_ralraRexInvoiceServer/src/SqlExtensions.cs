/*
 * Adds a SqlDataReader extension that reads column i as a string, giving null for a null reader or
 * a database NULL value.
 */
using System.Text;
using System.Data.SqlClient;
using System.Data;

namespace ralraRex.Invoice.Server
{
    public static class SqlExtensions
    {
        public static string GetStringOrNull(this SqlDataReader reader, int i)
        {   
            if (reader == null)
            {
                return null;
            }

            return reader.IsDBNull(i) ? null : reader.GetString(i);
        }
    }
}
