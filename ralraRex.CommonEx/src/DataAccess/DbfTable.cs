using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;

namespace ralraRex.CommonEx.DataAccess
{
	/// <summary>
	/// A DBF file as a table of the OLE DB provider for its format: the table is created with the
	/// columns given, opened, and rows are put into it from DataRows (by column name).
	/// </summary>
	public class DbfTable
	{
		private readonly List<DbfColumn> _columns = new List<DbfColumn>();
		private readonly FileFormat _format;

		public DbfTable()
			: this(null, FileFormat.DBF_Basic)
		{
		}

		public DbfTable(FileFormat format)
			: this(null, format)
		{
		}

		public DbfTable(string fileName)
			: this(fileName, FileFormat.DBF_Basic)
		{
		}

		public DbfTable(string fileName, FileFormat format)
		{
			FileName = fileName;
			_format = format;
		}

		/// <summary>
		/// The file (its name without extension is the table's name).
		/// </summary>
		public string FileName { get; set; }

		public FileFormat Format
		{
			get { return _format; }
		}

		public List<DbfColumn> Columns
		{
			get { return _columns; }
		}

		private static string TableName(string fileName)
		{
			return Path.GetFileNameWithoutExtension(fileName);
		}

		/// <summary>
		/// The connection string of the folder the file is in, for the provider of the format.
		/// </summary>
		public string ConnectionString(string fileName)
		{
			string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
			string connectionString = _format == FileFormat.FoxProPlus
				? "Provider=VFPOLEDB.1;Data Source=" + folder + ";Collating Sequence=MACHINE;"
				: "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + folder + ";Extended Properties=dBASE IV;";
			return DBFUtils.FormatConnectionString(connectionString);
		}

		/// <summary>
		/// Creates the file (anew) with the table's columns.
		/// </summary>
		public void Create()
		{
			Create(FileName);
		}

		public void Create(string fileName)
		{
			FileName = fileName;
			if (File.Exists(fileName))
				File.Delete(fileName);
			StringBuilder sql = new StringBuilder();
			sql.Append("CREATE TABLE [").Append(TableName(fileName)).Append("] (");
			for (int i = 0; i < _columns.Count; i++)
			{
				if (i > 0)
					sql.Append(", ");
				sql.Append('[').Append(_columns[i].Name).Append("] ").Append(_columns[i].SqlType(_format));
			}
			sql.Append(')');
			using (OleDbConnection connection = Open(fileName))
			using (OleDbCommand command = new OleDbCommand(sql.ToString(), connection))
				command.ExecuteNonQuery();
		}

		/// <summary>
		/// An open connection to the file's table.
		/// </summary>
		public OleDbConnection Open()
		{
			return Open(FileName);
		}

		public OleDbConnection Open(string fileName)
		{
			OleDbConnection connection = new OleDbConnection(ConnectionString(fileName));
			connection.Open();
			return connection;
		}

		/// <summary>
		/// Puts the row into the table: each column gets the row's value of the same name (none
		/// when the row has no such column). false when the provider refused the row.
		/// </summary>
		public bool Insert(OleDbConnection connection, DataRow row)
		{
			StringBuilder names = new StringBuilder();
			StringBuilder values = new StringBuilder();
			using (OleDbCommand command = new OleDbCommand())
			{
				command.Connection = connection;
				foreach (DbfColumn column in _columns)
				{
					if (names.Length > 0)
					{
						names.Append(", ");
						values.Append(", ");
					}
					names.Append('[').Append(column.Name).Append(']');
					values.Append('?');
					object value = row.Table.Columns.Contains(column.Name) ? row[column.Name] : DBNull.Value;
					command.Parameters.AddWithValue(column.Name, value ?? DBNull.Value);
				}
				command.CommandText = "INSERT INTO [" + TableName(FileName) + "] (" + names + ") VALUES (" + values + ")";
				try
				{
					command.ExecuteNonQuery();
					return true;
				}
				catch (OleDbException)
				{
					return false;
				}
			}
		}
	}
}
