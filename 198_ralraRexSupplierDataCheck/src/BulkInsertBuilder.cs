/*
 * Collects column definitions and rows in memory, then creates a local temp table on a SQL Server
 * connection and bulk-copies the rows into it. Column calls fix both the DataTable schema and the
 * CREATE TABLE column list, so all columns should be defined before Row is called, because Row
 * maps its values by position over the columns defined so far. BulkInsert first runs the generated
 * drop-and-create script and then copies with SqlBulkCopy into the table of the same name. A '#'
 * table is scoped to the connection's session, so the caller must read it on the same connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace ralraRex.SupplierDataCheck
{
    public class BulkInsertBuilder
    {
        private readonly List<BulkInsertItem> _items;
        private readonly DataTable _dataTable;
        private readonly string _tableName;

        public BulkInsertBuilder(string tableName)
        {
            // A blank or null name becomes "Temp_" plus a GUID with its dashes removed (32 hex
            // characters), which gives each builder its own table.
            _tableName = !string.IsNullOrWhiteSpace(tableName) ? tableName
                             : "Temp_" + Guid.NewGuid().ToString().Replace("-", "");
            // The '#' prefix makes SQL Server create a session-local temp table, so "Items"
            // becomes "#Items".
            if (!_tableName.StartsWith("#")) { _tableName = "#" + _tableName; }

            _items = new List<BulkInsertItem>();
            _dataTable = new DataTable();
        }

        public BulkInsertBuilder Column(string name, Type type, SqlDbType sqlDbType, int size = 0)
        {
            var iitem = new BulkInsertItem(name, type, sqlDbType, size);
            _items.Add(iitem);

            // DataTable columns cannot hold Nullable<T>, so the underlying type is used; for
            // example, int? becomes an int column, and nulls are stored as DBNull.
            _dataTable.Columns.Add(iitem.Name, (Nullable.GetUnderlyingType(iitem.Type) ?? iitem.Type));

            return this;
        }

        public BulkInsertBuilder Row(params object[] values)
        {
            int columnIndex = 0;
            var dtRow = _dataTable.NewRow();
            foreach (var iitem in _items)
            {
                // If there are fewer values than columns, the missing ones become null and then
                // DBNull. Values beyond the column count are ignored.
                var _value = columnIndex < values.Length ? values[columnIndex] : null;
                dtRow[iitem.Name] = Normalize(_value, iitem);
                columnIndex++;
            }
            _dataTable.Rows.Add(dtRow);

            return this;
        }

        private object Normalize(object value, BulkInsertItem item)
        {
            // Both null and DBNull become DBNull, so the temp table gets a SQL NULL.
            if (value == null || value == DBNull.Value) { return DBNull.Value; }

            // Only character types with a positive Size are cut. For example, Size 5 and "abcdefg"
            // give "abcde". Size 0 keeps the whole string, and binary types are never cut.
            if (item.Size > 0 && IsString(item.SqlDbType))
            {
                var strValue = value.ToString();
                return strValue.Substring(0, strValue.Length > item.Size ? item.Size : strValue.Length);
            }
            else if (value is DateTime)
            {
                DateTime dtValue = (DateTime)value;
                // Dates with a year outside 1900–2100 are stored as NULL, so DateTime.MinValue
                // (year 1) ends up as DBNull.
                if (dtValue.Year < 1900 || dtValue.Year > 2100)
                {
                    return DBNull.Value;
                }
            }
            return value;
        }

        public void BulkInsert(SqlConnection cnc)
        {
            // A closed connection is opened here and left open, because the temp table exists only
            // while that session lives. The caller still owns and disposes the connection.
            if (cnc.State != ConnectionState.Open) { cnc.Open(); }

            using (var cmd = new SqlCommand(GetTempTableQuery(), cnc))
            {
                // int.MaxValue timeouts effectively remove the time limit for the DDL and for
                // large copies.
                cmd.CommandTimeout = int.MaxValue;
                cmd.ExecuteNonQuery();
            }

            using (var sbc = new SqlBulkCopy(cnc))
            {
                sbc.DestinationTableName = _tableName;
                sbc.BulkCopyTimeout = int.MaxValue;
                sbc.WriteToServer(_dataTable);
            }
        }

        private string GetTempTableQuery()
        {
            StringBuilder sb = new StringBuilder();

            // Dropping an existing table of the same name lets BulkInsert run again on one
            // connection without failing on CREATE TABLE.
            sb.AppendFormat("IF OBJECT_ID('TEMPDB..{0}') IS NOT NULL DROP TABLE {0} ", _tableName);
            sb.AppendFormat("CREATE TABLE {0} (", _tableName);

            var cntr = 0;
            foreach (var iitem in _items)
            {
                // A comma goes before every column except the first, and each column is nullable.
                // This produces text such as "[Id] [Int] NULL,[Name] [NVarChar](50) NULL".
                sb.AppendFormat("{0} [{1}] {2} NULL", cntr++ > 0 ? "," : "", iitem.Name, GetSqlTypeText(iitem));
            }
            sb.AppendFormat(")", _tableName);

            return sb.ToString();
        }

        private string GetSqlTypeText(BulkInsertItem item)
        {
            switch (item.SqlDbType)
            {
                case System.Data.SqlDbType.Binary:
                case System.Data.SqlDbType.Char:
                case System.Data.SqlDbType.NChar:
                case System.Data.SqlDbType.NVarChar:
                case System.Data.SqlDbType.VarBinary:
                case System.Data.SqlDbType.VarChar:
                    // Sized types put Size in parentheses, so NVarChar with size 50 gives
                    // "[NVarChar](50)".
                    return string.Format("[{0}]({1})", item.SqlDbType, item.Size);
                case System.Data.SqlDbType.Timestamp:
                    // The trailing NOT joins the " NULL" that the column template appends, so a
                    // Timestamp column becomes NOT NULL.
                    return string.Format("[{0}] NOT", item.SqlDbType);
                default:
                    return string.Format("[{0}]", item.SqlDbType);
            }
        }

        /// <summary>
        /// Decides which values Normalize truncates. Binary and VarBinary are left out on purpose,
        /// so their values pass through unchanged.
        /// </summary>
        private bool IsString(SqlDbType sqlDbType)
        {
            switch (sqlDbType)
            {
                case System.Data.SqlDbType.Char:
                case System.Data.SqlDbType.NChar:
                case System.Data.SqlDbType.NVarChar:
                case System.Data.SqlDbType.VarChar:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Holds one column definition. Its order in _items sets both the value order in Row and
        /// the column order in the CREATE TABLE script.
        /// </summary>
        private class BulkInsertItem
        {
            public readonly SqlDbType SqlDbType;
            public readonly string Name;
            public readonly Type Type;
            public readonly int Size;

            public BulkInsertItem(string name, Type type, SqlDbType sqlDbType, int size)
            {
                SqlDbType = sqlDbType;
                Name = name;
                Type = type;
                Size = size;
            }
        }
    }
}
