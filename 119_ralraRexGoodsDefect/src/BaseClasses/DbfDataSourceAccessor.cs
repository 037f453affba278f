/*
 * Reads a DBF file into an in-memory DataSet through ODBC or OLE DB and serves the rows of its
 * first table through one shared enumerator. The connection string is a format pattern; its {0}
 * receives the file's directory, and the query names the table by file name. InitDataSet caches by
 * URI and reloads only when a different URI is asked for or the last load produced no table.
 * GetFields and GetRowEnumerator call it, while GetRow and GetRowCount work on whatever was loaded
 * last. Those two reset the shared enumerator, which restarts any walk a caller is making with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using ralraRex.MetaData.Core;
using System.Data.Common;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace ralraRex.GoodsDefect.BaseClasses
{
    public class DbfDataSourceAccessor : IDataSourceAccessor
    {
        #region Fields
        private string connectionString = String.Empty;
        private DataSet ds = new DataSet();
        private bool inited = false;
        private IEnumerator enumerator = null;
        private DbfProvider provider ;
        #endregion

        public DbfDataSourceAccessor(string connectionString, DbfProvider provider)
        {
            this.connectionString = connectionString;
            this.provider = provider;
        }

        #region IDataSourceAccessor Members

        public DbConnection GetConnection(string uri)
        {
            switch(provider)
            {
                case DbfProvider.ODBC:
                    // The connection points at the file's directory. The query then selects the
                    // file by name as a table.
                    return new OdbcConnection(String.Format(connectionString, Path.GetDirectoryName(uri)));
                default:
                    return new OleDbConnection(String.Format(connectionString, Path.GetDirectoryName(uri)));
            }
        }

        private string lastUri = String.Empty;
        private void InitDataSet(string uri)
        {
            // A new URI clears the cached flag so that the file is read again.
            if (uri != lastUri)
            {
                inited = false;
                lastUri = uri;
            }

            if (inited)
                return;
            // A file that is not .DBF returns without touching ds or the enumerator, so the
            // previous file's data stays in place.
            if (Path.GetExtension(uri).ToUpper() != ".DBF")
                return;
            DbCommand command = GetCommand();
            // Copies the source to a temporary .dbf file and reads the copy, so the source file is
            // left untouched. For example, tmpA1.tmp is renamed to tmpA1.dbf, overwritten by the
            // copy, and queried as select * from [tmpA1].
            string tempFileName = Path.GetTempFileName();
            string dbfFileName = Path.Combine(Path.GetDirectoryName(tempFileName), Path.GetFileNameWithoutExtension(tempFileName) + ".dbf");
            File.Move(tempFileName, dbfFileName);
            File.Copy(uri, dbfFileName, true);
            command.CommandText = String.Format("select * from [{0}]", Path.GetFileNameWithoutExtension(dbfFileName));
            // GetConnection uses only the directory, and tempFileName shares its directory with
            // the copy.
            command.Connection = GetConnection(tempFileName);

            DbDataAdapter adapter = GetAdapter();
            adapter.SelectCommand = command;
            // Removes the old rows and tables so that Fill places the new file's table at index 0.
            ds.Clear();
            ds.Tables.Clear();
            adapter.Fill(ds);
            File.Delete(dbfFileName);

            if (ds == null || ds.Tables == null || ds.Tables.Count == 0)
            {
                // Left false so that the next call tries to load again.
                this.inited = false;
                return;
            }

            enumerator = ds.Tables[0].Rows.GetEnumerator();
            this.inited = true;
        }
        public List<string> GetFields(string uri)
        {
            InitDataSet(uri);

            List<string> fieldList = new List<string>();
            if (ds == null || ds.Tables == null || ds.Tables.Count== 0)
                return fieldList;

            foreach (DataColumn column in ds.Tables[0].Columns)
            {
                // Column names are upper-cased here. GetValue still finds them under any casing
                // because DataColumnCollection.Contains ignores case.
                fieldList.Add(column.ColumnName.ToUpper());
            }

            return fieldList;
        }

        /// <summary>
        /// Returns null for anything that is not a DataRow and for unknown columns. Empty cells
        /// come back as DBNull.Value, not as null.
        /// </summary>
        public object GetValue(object row, string fieldName)
        {
            if ((row == null) || (!(row is DataRow)))
                return null;

            if (((DataRow)row).Table.Columns.Contains(fieldName))
                return ((DataRow)row)[fieldName];
            return null;
        }

        public IEnumerator GetRowEnumerator(string uri)
        {
            InitDataSet(uri);
            // Reset so that every caller starts before the first row. The result is null if no DBF
            // table was ever loaded.
            if (enumerator != null)
                enumerator.Reset();
            return enumerator;
        }

        public DbCommand GetCommand()
        {
            switch (provider)
            {
                case DbfProvider.ODBC:
                    return new OdbcCommand();
                default:
                    return new OleDbCommand();
            }
        }

        public DbDataAdapter GetAdapter()
        {
            switch (provider)
            {
                case DbfProvider.ODBC:
                    return new OdbcDataAdapter();
                default:
                    return new OleDbDataAdapter();
            }
        }
        #endregion

        #region IDataSourceAccessor Members


        /// <summary>
        /// Costs a full count plus index+1 MoveNext calls. For index 2, the loop moves three times,
        /// so Current is the third row. The loop only ends because the bounds check above ensures
        /// that MoveNext keeps succeeding.
        /// </summary>
        public object GetRow(int index)
        {
            int cnt = GetRowCount();
            if (index < 0 || index > cnt - 1)
                return null;
            if (enumerator == null)
                return null;

            int position = 0;
            while (position <= index)
            {
                if (enumerator.MoveNext())
                    position++;
            }

            object result = enumerator.Current;
            enumerator.Reset();

            return result;
        }

        /// <summary>
        /// Counts by walking every row and then resets, so the count is always current for the
        /// loaded table.
        /// </summary>
        public int GetRowCount()
        {
            if (enumerator == null)
                return 0;

            int rowCount = 0;
            enumerator.Reset();
            while (enumerator.MoveNext())
                rowCount++;
            
            enumerator.Reset();
            return rowCount;
        }
        #endregion
    }
}
