/*
 * Builds a local SQL Server temporary table from a column list and loads rows into it in one bulk
 * copy. Column calls record each column's SQL type and add a matching column to an in-memory
 * DataTable, and Row calls fill that table in column order. BulkInsert then creates the table on
 * the connection and streams the DataTable into it. Because the table's name starts with "#", it
 * exists only for the session of that connection, so the caller has to query it on the same open
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace ralraRex.prinoTo.API.SymeVan
{
    public class BulkInsertBuilder
    {
        /// <summary>
        /// Column definitions in the order they were added; Row and the CREATE TABLE text both
        /// follow this order.
        /// </summary>
        readonly List<BulkInsertItem> _items;
        private readonly DataTable _dataTable;
        private readonly string _tableName;

        public BulkInsertBuilder(string tableName)
        {
            // A blank or whitespace name becomes "Temp_" plus a GUID without dashes, so each
            // unnamed builder gets its own table.
            _tableName = !string.IsNullOrWhiteSpace(tableName) ? tableName : "Temp_" + Guid.NewGuid().ToString().Replace("-", "");
            if (!_tableName.StartsWith("#")) _tableName = "#" + _tableName;

            _items = new List<BulkInsertItem>();
            _dataTable = new DataTable();
        }

        public BulkInsertBuilder Column(String name, Type type, SqlDbType sqlDbType, int size = 0)
        {
            var item = new BulkInsertItem(name, type, sqlDbType, size);
            _items.Add(item);
            // DataTable columns cannot take Nullable<T>, so a Type of int? is stored as int and
            // nulls are held as DBNull.
            _dataTable.Columns.Add(item.Name, Nullable.GetUnderlyingType(item.Type) ?? item.Type);

            return this;
        }

        public BulkInsertBuilder Row(params object[] values)
        {
            var i = 0;
            var row = _dataTable.NewRow();

            foreach (var item in _items)
            {
                // Values are matched to columns by position: fewer values than columns leaves the
                // rest as DBNull, and extra values are ignored.
                var value = i < values.Length ? values[i] : null;
                row[item.Name] = value != null ? value : DBNull.Value;

                i++;
            }
            _dataTable.Rows.Add(row);
            return this;
        }

        public void BulkInsert(SqlConnection connection)
        {
            // The CREATE and the bulk copy must run on this same connection, because the temporary
            // table is dropped when its session ends.
            if (connection.State != System.Data.ConnectionState.Open) connection.Open();

            using (var command = new SqlCommand(GetTempTableQuery(), connection)) 
            {
                command.CommandTimeout = int.MaxValue;
                command.ExecuteNonQuery();
            }
            
            using (var bulkCopy = new SqlBulkCopy(connection)) 
            {
                bulkCopy.DestinationTableName = _tableName;
                bulkCopy.BulkCopyTimeout = int.MaxValue;
                bulkCopy.WriteToServer(_dataTable);
            }
        }

        string GetTempTableQuery()
        {
            var b = new StringBuilder();
            // Dropping any table of the same name first lets BulkInsert run again on one
            // connection without a "table already exists" error.
            b.AppendFormat("IF OBJECT_ID('TEMPDB..{0}') IS NOT NULL DROP TABLE {0} ", _tableName);
            b.AppendFormat("CREATE TABLE {0} (", _tableName);

            int i = 0;
            foreach (var item in _items)
            {
                // Every column gets " NULL" after its type; for Timestamp the type text ends in
                // "NOT", so the result reads "NOT NULL".
                b.AppendFormat("{0} [{1}] {2} NULL", i++ > 0 ? "," : "", item.Name, GetSqlTypeText(item));
            }
            b.AppendFormat(")");
            return b.ToString();
        }

        string GetSqlTypeText(BulkInsertItem item)
        {
            switch (item.SqlDbType)
            {
                case SqlDbType.Binary:
                case SqlDbType.Char:
                case SqlDbType.NChar:
                case SqlDbType.NVarChar:
                case SqlDbType.VarBinary:
                case SqlDbType.VarChar:
                    // A Size of -1 gives max, for example "[NVarChar](max)"; otherwise NVarChar
                    // with Size 50 gives "[NVarChar](50)".
                    if (item.Size == -1) return String.Format("[{0}](max)", item.SqlDbType);
                    return String.Format("[{0}]({1})", item.SqlDbType, item.Size);

                case SqlDbType.Timestamp:
                    return String.Format("[{0}] NOT", item.SqlDbType);

                default:
                    // For all other types Size is ignored and only the bracketed type name is
                    // written.
                    return String.Format("[{0}]", item.SqlDbType);
            }
        }

        sealed class BulkInsertItem
        {
            public readonly SqlDbType SqlDbType;
            public readonly String Name;
            public readonly Type Type;
            public readonly int Size;

            public BulkInsertItem(String name, Type type, SqlDbType sqlDbType, int size)
            {
                SqlDbType = sqlDbType;
                Name = name;
                Type = type;
                Size = size;
            }
        }
    }
}
