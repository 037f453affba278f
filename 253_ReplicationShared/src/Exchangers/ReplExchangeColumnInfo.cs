/*
 * Pairs a column name with the SqlDbType that an exchanger declares for it in its m_ColumnInfo
 * array.
 */
using System.Data;

namespace ReplicationShared.Exchangers
{
    public class ReplExchangeColumnInfo
    {
        public string FieldName { get; set; }
        public SqlDbType FieldSqlDbType { get; set; }

        public ReplExchangeColumnInfo(string aFieldName, SqlDbType aFieldSqlDbType)
        {
            this.FieldName = aFieldName;
            this.FieldSqlDbType = aFieldSqlDbType;
        }
    }
}
