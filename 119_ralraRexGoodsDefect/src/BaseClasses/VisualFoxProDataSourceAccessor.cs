/*
 * Reads a Visual FoxPro .dbf table through the vfpoledb provider, working on a copy rather than
 * the original file. InitDataSet copies the table, and its .fpt memo file if present, to a
 * temporary name. It then detaches the copy from any database container with FreeFoxTable, fills
 * ds from the copy and deletes the copies. The row enumerator over the first table is cached per
 * path and shared by GetRowEnumerator, GetRow and GetRowCount.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace ralraRex.GoodsDefect.BaseClasses
{
	public class VisualFoxProDataSourceAccessor : IDataSourceAccessor
	{

		private DataSet ds = new System.Data.DataSet();
		private string lastUri = string.Empty;
		private bool inited = false;
		private IEnumerator enumerator;

		/// <summary>
		/// Data Source is a folder, and the table inside it is then selected by file name.
		/// </summary>
		private string connString = "Provider=vfpoledb.1;Data Source=\"{0}\"";

		private void InitDataSet(string uri)
		{
			if (uri != lastUri)
			{
				inited = false;
				lastUri = uri;
			}

			if (inited)
				return;

			if (Path.GetExtension(uri).ToUpper() != ".DBF")
				return;

			OleDbCommand cmd = new OleDbCommand();

			// GetTempFileName creates a uniquely named empty file. Renaming it to .DBF keeps that
			// unique name, and the copy then overwrites it.
			string tempName = Path.GetTempFileName();
			string newFileName = Path.ChangeExtension(tempName, "DBF");
			File.Move(tempName, newFileName);
			File.Copy(uri, newFileName, true);

			string fptSource = Path.ChangeExtension(uri, "FPT");
			string fptTarget = Path.ChangeExtension(newFileName, "FPT");
			// The memo file is copied alongside the table so memo fields stay readable.
			if (File.Exists(fptSource))
				File.Copy(fptSource, fptTarget, true);

			FreeFoxTable(newFileName);

			cmd.CommandText = String.Format("select * from [{0}]", Path.GetFileNameWithoutExtension(newFileName));
			cmd.Connection = new OleDbConnection(String.Format(connString, Path.GetDirectoryName(newFileName)));
			OleDbDataAdapter adapter = new OleDbDataAdapter();
			adapter.SelectCommand = cmd;

			ds.Clear();
			ds.Tables.Clear();


			adapter.Fill(ds);

			// The copies are removed after the fill, leaving only the cached DataSet.
			File.Delete(newFileName);
			if (File.Exists(fptTarget))
				File.Delete(fptTarget);
			
			if (ds == null || ds.Tables == null || ds.Tables.Count == 0)
			{
				inited = false;
				return;
			}
			
			enumerator = ds.Tables[0].Rows.GetEnumerator(); 
			inited = true;
		}

		/// <summary>
		/// Opens the copied table with USE. If that fails because the database container file
		/// cannot be opened, it runs FREE TABLE so the copy can be read as a free table; any other
		/// error from USE is swallowed. A .cdx index next to the copy is deleted afterwards.
		/// </summary>
		private void FreeFoxTable(string fileName)
		{
			string indexName = Path.ChangeExtension(fileName, "CDX");


			OleDbConnection conn = new OleDbConnection(String.Format(connString, Path.GetDirectoryName(fileName)));
			OleDbCommand cmd = new OleDbCommand("EXECS([USE " + Path.GetFileNameWithoutExtension(fileName) + "])", conn);
			conn.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				if (e.Message.ToLower().Contains("cannot open file") && e.Message.ToLower().Contains("dbc"))
				{
					cmd.CommandText = "EXECS([FREE TABLE " + Path.GetFileNameWithoutExtension(fileName) + "])";
					cmd.ExecuteNonQuery();
				}
			}
			finally
			{
				conn.Close();
				conn.Dispose();
				cmd.Dispose();
			}
			
			if (File.Exists(indexName))
				File.Delete(indexName);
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
		
		public object GetValue(object row, string fieldName)
		{
			if (row == null || !(row is DataRow))
				return null;

			DataRow dbRow = (DataRow)row;
			if (dbRow.Table.Columns.Contains(fieldName))
				return dbRow[fieldName];
			else
				return null;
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
