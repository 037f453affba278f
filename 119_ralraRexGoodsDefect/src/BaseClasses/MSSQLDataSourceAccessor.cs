/*
 * Loads the result of one SQL Server query into a DataSet and exposes its rows behind
 * IDataSourceAccessor. The string passed as the path is a connection string that also carries a
 * Query attribute. InitDataSet separates the two, fills ds through SqlDataAdapter and caches a row
 * enumerator until a different string is passed. GetRow and GetRowCount work only on that cached
 * enumerator and reset it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;

namespace ralraRex.GoodsDefect.BaseClasses
{
	public class MSSQLDataSourceAccessor : IDataSourceAccessor
	{
		private DataSet ds = new System.Data.DataSet();
		private string lastUri=null;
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

			// For example, "Data Source=srv;Initial Catalog=db;Query=select * from T" gives the
			// query "select * from T" and the connection string "Data Source=srv;Initial
			// Catalog=db". Because the split on ';' comes first, the query cannot contain a
			// semicolon. Splitting each part only at its first '=' lets the query contain '='. The
			// key must be exactly "Query", matched case-sensitively.
			string[] dbAttrs = uri.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);
			string query = string.Empty;
			string connString = string.Empty;
			foreach(string dbAttr in dbAttrs)
			{
				string[] kv = dbAttr.Split(new char[]{'='}, 2);
				bool isQueryAttr = false;
				if (kv.Length == 2)
				{
					string key = kv[0];
					if (key == "Query")
					{
						query = kv[1];
						isQueryAttr = true;
					}
				}
				if (!isQueryAttr)
					connString = string.Format("{0}{1}", string.IsNullOrEmpty(connString) ? string.Empty : string.Format("{0};",connString), dbAttr);
			}

			// Without a Query attribute nothing is loaded and inited stays false.
			if (string.IsNullOrEmpty(query))
				return;

			SqlConnection conn = new SqlConnection(connString);
			SqlCommand cmd = new SqlCommand(query, conn);
			SqlDataAdapter adapter = new SqlDataAdapter(cmd);
			ds.Clear();
			ds.Tables.Clear();
			// Fill opens and closes the connection itself when it is closed.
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
		
		public IEnumerator GetRowEnumerator(string uri)
		{
			InitDataSet(uri);
			if (enumerator != null)
				enumerator.Reset();
			return enumerator;
		}
		
		/// <summary>
		/// Unlike the Excel and Mdb accessors, a missing column here gives null rather than
		/// DBNull.Value.
		/// </summary>
		public object GetValue(object row, string fieldName)
		{
			if (row == null || !(row is DataRow))
				return null;

			DataRow dbRow=(DataRow)row;
			if (dbRow.Table.Columns.Contains(fieldName))
				return dbRow[fieldName];
			else
				return null;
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
				if(enumerator.MoveNext()) i++;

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
			while(enumerator.MoveNext())
				count++;

            enumerator.Reset();

			return count;
		}
	}
}
