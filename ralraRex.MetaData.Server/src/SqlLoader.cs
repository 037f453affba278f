using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// Reads and writes the rows of one table (or view) as objects of T. The columns are the
	/// properties of T marked TableField, the key is the one marked TableKeyField (the column is
	/// named as the property unless the attribute names it). Every value the loader puts into its
	/// SQL goes as a parameter; a filter or a command the caller hands in is run as given.
	/// A row read fills the properties marked TableKeyField, TableField or DataProperty from the
	/// columns they name, and the unmarked ones from the columns of their names (values a
	/// procedure returns beside the table's, such as a contractor's name).
	/// </summary>
	public class SqlLoader<T> where T : new()
	{
		private readonly string tableName;
		private readonly IDataService dataService;
		private readonly List<Column> columns = new List<Column>();
		private readonly Column key;
		private static readonly List<ColumnMapping> rowMappings = ColumnMapping.ForTableRows(typeof(T));

		private class Column
		{
			public PropertyInfo Property;
			public string Name;
		}

		/// <summary>
		/// A loader that maps the rows its callers read (GetList and LoadItem of a DataTable).
		/// </summary>
		public SqlLoader() : this(null, new DataService_BL())
		{
		}

		public SqlLoader(IDataService dataService) : this(null, dataService)
		{
		}

		public SqlLoader(string tableName, IDataService dataService)
		{
			this.tableName = tableName;
			this.dataService = dataService ?? new DataService_BL();
			foreach (PropertyInfo property in typeof(T).GetProperties())
			{
				TableKeyField keyField = (TableKeyField)Attribute.GetCustomAttribute(property, typeof(TableKeyField));
				TableField field = (TableField)Attribute.GetCustomAttribute(property, typeof(TableField));
				if (keyField == null && field == null)
					continue;
				Column column = new Column();
				column.Property = property;
				column.Name = (keyField != null ? keyField.FieldName : field.FieldName) ?? property.Name;
				if (keyField != null && key == null)
					key = column;
				else
					columns.Add(column);
			}
		}

		public string TableName
		{
			get { return tableName; }
		}

		#region Reading

		public List<T> GetList()
		{
			return GetList(Select(null));
		}

		/// <summary>
		/// The rows that match the filter, a condition in SQL (what follows WHERE).
		/// </summary>
		public List<T> GetList(string filter)
		{
			return GetList(Select(filter));
		}

		/// <summary>
		/// The rows of a command such as "PROC {0}, {1}": each {n} (quoted or not) becomes the
		/// parameter @pn with the value args[n].
		/// </summary>
		public List<T> GetList(string commandFormat, params object[] args)
		{
			return GetList(Format(commandFormat, args));
		}

		public List<T> GetList(DataTable table)
		{
			List<T> result = new List<T>();
			if (table == null)
				return result;
			foreach (DataRow row in table.Rows)
				result.Add(Map(row));
			return result;
		}

		/// <summary>
		/// The row of the key; the id is taken as the key's type (a Guid key may be given as
		/// text).
		/// </summary>
		public T LoadById(object id)
		{
			return First(GetList(CreateLoadByIdCommand(id)));
		}

		public T LoadByFilter(string filter)
		{
			return First(GetList(filter));
		}

		/// <summary>
		/// The object of the table's first row; default when the table is empty.
		/// </summary>
		public T LoadItem(DataTable table)
		{
			return First(GetList(table));
		}

		#endregion

		#region Writing

		/// <summary>
		/// Inserts the object and returns its key: a numeric key is the table's identity (set on
		/// the object), any other key is written with the columns.
		/// </summary>
		public long Insert(T item)
		{
			SqlCommand command = CreateInsertCommand(item);
			object result = Run(command, c => c.ExecuteScalar());
			if (IsIdentity && result != null && result != DBNull.Value)
			{
				long id = Convert.ToInt64(result, CultureInfo.InvariantCulture);
				if (KeyColumn.Property.CanWrite)
					KeyColumn.Property.SetValue(item, ColumnMapping.ConvertValue(id, KeyColumn.Property.PropertyType), null);
				return id;
			}
			return 0;
		}

		public void Update(T item)
		{
			Run(CreateUpdateCommand(item), c => c.ExecuteNonQuery());
		}

		public void DeleteById(long id)
		{
			SqlCommand command = new SqlCommand("delete from " + Quote(Table) + " where " + Quote(KeyColumn.Name) + " = @id");
			command.Parameters.AddWithValue("@id", id);
			Run(command, c => c.ExecuteNonQuery());
		}

		internal SqlCommand CreateInsertCommand(T item)
		{
			List<Column> written = new List<Column>(columns);
			if (!IsIdentity)
				written.Insert(0, KeyColumn);
			StringBuilder names = new StringBuilder();
			StringBuilder values = new StringBuilder();
			SqlCommand command = new SqlCommand();
			foreach (Column column in written)
			{
				if (names.Length > 0)
				{
					names.Append(", ");
					values.Append(", ");
				}
				names.Append(Quote(column.Name));
				values.Append(AddParameter(command, column, item));
			}
			command.CommandText = "insert into " + Quote(Table) + " (" + names + ") values (" + values + ")";
			if (IsIdentity)
				command.CommandText += "; select cast(scope_identity() as bigint)";
			return command;
		}

		internal SqlCommand CreateUpdateCommand(T item)
		{
			StringBuilder sets = new StringBuilder();
			SqlCommand command = new SqlCommand();
			foreach (Column column in columns)
			{
				if (sets.Length > 0)
					sets.Append(", ");
				sets.Append(Quote(column.Name)).Append(" = ").Append(AddParameter(command, column, item));
			}
			command.CommandText = "update " + Quote(Table) + " set " + sets + " where " + Quote(KeyColumn.Name) + " = " + AddParameter(command, KeyColumn, item);
			return command;
		}

		internal SqlCommand CreateLoadByIdCommand(object id)
		{
			SqlCommand command = Select(null);
			command.CommandText += " where " + Quote(KeyColumn.Name) + " = @id";
			command.Parameters.AddWithValue("@id", ColumnMapping.ConvertValue(id, KeyColumn.Property.PropertyType));
			return command;
		}

		internal SqlCommand Select(string filter)
		{
			string text = "select * from " + Quote(Table);
			if (!string.IsNullOrEmpty(filter))
				text += " where " + filter;
			return new SqlCommand(text);
		}

		internal static SqlCommand Format(string commandFormat, object[] args)
		{
			SqlCommand command = new SqlCommand();
			args = args ?? new object[0];
			command.CommandText = Regex.Replace(commandFormat, @"'?\{(\d+)\}'?", m =>
			{
				int index = int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
				string name = "@p" + index;
				if (!command.Parameters.Contains(name))
					command.Parameters.AddWithValue(name, args[index] ?? DBNull.Value);
				return name;
			});
			return command;
		}

		#endregion

		#region Mapping

		/// <summary>
		/// A column the row lacks or a NULL leaves the property at its default.
		/// </summary>
		private T Map(DataRow row)
		{
			object item = new T();
			DataColumnCollection tableColumns = row.Table.Columns;
			foreach (ColumnMapping mapping in rowMappings)
			{
				if (!tableColumns.Contains(mapping.Column))
					continue;
				object value = row[mapping.Column];
				if (value != DBNull.Value)
					mapping.Set(item, value);
			}
			return (T)item;
		}

		#endregion

		private string Table
		{
			get
			{
				if (string.IsNullOrEmpty(tableName))
					throw new InvalidOperationException("Загрузчику " + typeof(T).Name + " не задана таблица");
				return tableName;
			}
		}

		private Column KeyColumn
		{
			get
			{
				if (key == null)
					throw new InvalidOperationException("У типа " + typeof(T).Name + " нет ключевого поля (TableKeyField)");
				return key;
			}
		}

		private bool IsIdentity
		{
			get
			{
				Type type = Nullable.GetUnderlyingType(KeyColumn.Property.PropertyType) ?? KeyColumn.Property.PropertyType;
				return type == typeof(long) || type == typeof(int);
			}
		}

		private static string AddParameter(SqlCommand command, Column column, T item)
		{
			string name = "@" + column.Name;
			object value = column.Property.GetValue(item, null);
			if (value is Enum)
				value = Convert.ToInt64(value, CultureInfo.InvariantCulture);
			command.Parameters.AddWithValue(name, value ?? DBNull.Value);
			return name;
		}

		/// <summary>
		/// "dbo.LOT" gives [dbo].[LOT].
		/// </summary>
		private static string Quote(string name)
		{
			string[] parts = name.Split('.');
			for (int i = 0; i < parts.Length; i++)
				parts[i] = "[" + parts[i].Replace("]", "]]") + "]";
			return string.Join(".", parts);
		}

		private static T First(List<T> list)
		{
			return list.Count > 0 ? list[0] : default(T);
		}

		private List<T> GetList(SqlCommand command)
		{
			return Run(command, c =>
			{
				DataTable table = new DataTable();
				new SqlDataAdapter(c).Fill(table);
				return GetList(table);
			});
		}

		private TResult Run<TResult>(SqlCommand command, Func<SqlCommand, TResult> execute)
		{
			using (SqlConnection connection = new SqlConnection(dataService.ConnectionString))
			using (command)
			{
				command.Connection = connection;
				connection.Open();
				return execute(command);
			}
		}
	}
}
