/*
 * Reads a whole table from an Access .mdb file through the Jet OLE DB provider and serves its rows
 * behind IDataSourceAccessor; the table name is taken from the file name. InitDataSet fills ds
 * once per path and keeps an enumerator over the first table. GetRowEnumerator, GetRow and
 * GetRowCount all share and reset that enumerator.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using ralraRex.CommonEx.DataAccess;

namespace ralraRex.GoodsDefect.BaseClasses
{
	public class MdbDataSourceAccessor : IDataSourceAccessor
	{
		/// <summary>
		/// InitDataSet later formats this string with the file path, which ends up in single quotes
		/// as the Data Source.
		/// </summary>
		private string connectionString = DBFUtils.FormatConnectionString("Provider=Microsoft.Jet.OLEDB.4.0;Data Source='{0}'");
		private DataSet ds = new System.Data.DataSet();
		private string lastUri = string.Empty;
		private bool inited = false;
		private IEnumerator enumerator;

		private void InitDataSet(string uri)
		{
			if (uri != lastUri)
			{
				inited = false;
				lastUri = uri;
			}

			if (inited)
				return;

			// Only .mdb paths, in any letter case, are loaded; other paths return without loading.
			if (Path.GetExtension(uri).ToUpper() != ".MDB")
				return;

			// The table must carry the file's name, so Defects.mdb is read as select * from
			// [Defects].
			OleDbCommand cmd = new OleDbCommand(String.Format("select * from [{0}]", Path.GetFileNameWithoutExtension(uri)));
			cmd.Connection = new OleDbConnection(String.Format(connectionString, uri));
			OleDbDataAdapter adapter = new OleDbDataAdapter(cmd);

			ds.Clear();
			ds.Tables.Clear();

			// The adapter opens and closes the connection around the fill.
			adapter.Fill(ds);
			if (ds == null || ds.Tables == null || ds.Tables.Count == 0)
			{
				inited = false;
				return;
			}

			enumerator = ds.Tables[0].Rows.GetEnumerator();
			inited = true;
		}

		public List<string> GetFields(string uri)
		{
			InitDataSet(uri);
            List<string> resultCollection = new List<string>();

			if (ds == null || ds.Tables == null || ds.Tables.Count == 0)
				return resultCollection;

			foreach (DataColumn column in ds.Tables[0].Columns)
				resultCollection.Add(column.ColumnName.ToUpper());

			return resultCollection;
		}
		
		/// <summary>
		/// A non-DataRow argument gives null, and a column absent from the row gives DBNull.Value.
		/// </summary>
		public object GetValue(object row, string fieldName)
		{
			if (row == null || !(row is DataRow))
				return null;

			if (((DataRow)row).Table.Columns.Contains(fieldName))
				return ((DataRow)row)[fieldName];
			else
				return DBNull.Value;
		}
		
		public IEnumerator GetRowEnumerator(string uri)
		{
			InitDataSet(uri);
			if (enumerator != null)
				enumerator.Reset();
			return enumerator;
		}

		public object GetRow(int index)
		{
			int count = GetRowCount();
			if (index < 0 || index > count - 1)
				return null;

			if (enumerator == null)
				return null;

			int i = 0;
			while (i <= index)
				if (enumerator.MoveNext()) i++;

			object rowObj = enumerator.Current;
			enumerator.Reset();

			return rowObj;
		}

		/// <summary>
		/// Возвращает количество строк в выборке
		/// </summary>
		public int GetRowCount()
		{
			if (enumerator == null)
				return 0;

			int count = 0;
			enumerator.Reset();
			while (enumerator.MoveNext())
				count++;

            enumerator.Reset();
			return count;
		}
	}
}
