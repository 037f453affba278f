/*
 * Presents a sequence of objects as a forward-only IDataReader so it can be handed to a bulk
 * write. Its fields are the DataReaderProperty-annotated properties of T, in GetProps order, and
 * the schema table is built once from them. Read advances the wrapped enumerator and stores the
 * current item, which every getter then reads by reflection. GetValue turns empty Guids,
 * DateTime.MinValue and blank strings into null, and the typed getters and IsDBNull all go through
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Reflection;
using System.Data.Common;
using System.Globalization;


namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
	/// <summary>
	/// Supports a single result set only. Close does nothing; Dispose releases the wrapped
	/// enumerator, which for a lazy iterator such as CsvReader.Read also closes its file.
	/// </summary>
	class EnumerableDataReader<T> : IDataReader where T : class
	{
		IEnumerator<T> _enumerator;

		/// <summary>
		/// Annotated properties paired with their attributes; the index in this array is the field
		/// ordinal used by every getter and by the schema table.
		/// </summary>
		readonly Tuple<DataReaderPropertyAttribute, PropertyInfo>[] _props;

		/// <summary>
		/// Item from the last successful Read; it stays null until then, so Read must return true
		/// before any getter is called.
		/// </summary>
		T _current;

		public EnumerableDataReader(IEnumerable<T> items)
		{
			_props = DataReaderPropertyAttribute.GetProps(typeof(T)).ToArray();

			_current = default(T);

			_enumerator = items.GetEnumerator();

			IsClosed = false;

			// The schema is built from _props, so it must be created after _props is filled.
			_table = InitSchemaTable();
		}


		public void Dispose()
		{
			_enumerator.Dispose();
		}

		public string GetName(int i)
		{
			return _props[i].Item1.Name;
		}

		public string GetDataTypeName(int i)
		{
			return GetFieldType(i).ToString();
		}

		public Type GetFieldType(int i)
		{
			return _props[i].Item2.PropertyType;
		}

		/// <summary>
		/// Values that mean "no data" are returned as null; for example, a Barcode of "  " becomes
		/// null, so the column gets NULL instead of a string of spaces.
		/// </summary>
		public object GetValue(int i)
		{
			var value = _props[i].Item2.GetValue(_current, null);

			var type = GetFieldType(i);

			if (type == typeof(Guid) && (Guid)value == Guid.Empty)
			{
				return null;
			}

			if (type == typeof(DateTime) && (DateTime)value == DateTime.MinValue)
			{
				return null;
			}

			if (type == typeof(string) && string.IsNullOrWhiteSpace((string)value))
			{
				return null;
			}

			return value;
		}

		/// <summary>
		/// The caller must supply at least FieldCount slots; the return value is FieldCount.
		/// </summary>
		public int GetValues(object[] values)
		{
			for (var i = 0; i < _props.Length; i++)
			{
				values[i] = GetValue(i);
			}

			return _props.Length;
		}

		public int GetOrdinal(string name)
		{
			// Matches the column name without regard to case and returns -1 when no field has that
			// name.
			return Array.FindIndex(_props, x => x.Item1.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
		}

		public bool GetBoolean(int i)
		{
			return Convert.ToBoolean(GetValue(i));
		}

		public byte GetByte(int i)
		{
			return Convert.ToByte(GetValue(i));
		}

		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
		{
			// A field that GetValue returns as null becomes an empty string here, so it yields
			// zero bytes.
			var stringValue = GetString(i);
			// Bytes come from the system default encoding, and fieldOffset indexes into that byte
			// array.
			var bytes = Encoding.Default.GetBytes(stringValue);

			var outOffset = bufferoffset;
			var outCounter = 0;

			// Copies at most length bytes starting at fieldOffset and stops early at the end of
			// the data; with 5 bytes, offset 3 and length 4, it copies 2 bytes and returns 2.
			for (var index = (int)fieldOffset; index < fieldOffset + length; index++)
			{
				if (index >= bytes.Length)
					break;

				buffer[outOffset] = bytes[index];

				outOffset++;
				outCounter++;
			}

			return outCounter;
		}

		public char GetChar(int i)
		{
			return Convert.ToChar(GetValue(i));
		}

		/// <summary>
		/// Uses the same window as GetBytes, but over the string's characters instead of encoded
		/// bytes.
		/// </summary>
		public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
		{
			var stringVal = GetString(i);

			var outOffset = bufferoffset;
			var outCounter = 0;

			for (var index = (int)fieldoffset; index < fieldoffset + length; index++)
			{
				if (index >= stringVal.Length)
					break;

				buffer[outOffset] = stringVal[index];
				outOffset++;
				outCounter++;
			}

			return outCounter;
		}

		public Guid GetGuid(int i)
		{
			return (Guid)GetValue(i);
		}

		public short GetInt16(int i)
		{
			return Convert.ToInt16(GetValue(i));
		}

		public int GetInt32(int i)
		{
			return Convert.ToInt32(GetValue(i));
		}

		public long GetInt64(int i)
		{
			return Convert.ToInt64(GetValue(i));
		}

		/// <summary>
		/// A direct unboxing cast, so unlike the Convert-based getters it needs the property to be
		/// exactly float.
		/// </summary>
		public float GetFloat(int i)
		{
			return (float)GetValue(i);
		}

		public double GetDouble(int i)
		{
			return Convert.ToDouble(GetValue(i));
		}

		public string GetString(int i)
		{
			return Convert.ToString(GetValue(i));
		}

		public decimal GetDecimal(int i)
		{
			return Convert.ToDecimal(GetValue(i));
		}

		public DateTime GetDateTime(int i)
		{
			return Convert.ToDateTime(GetValue(i));
		}

		/// <summary>
		/// Returns this same reader, not a nested one.
		/// </summary>
		public IDataReader GetData(int i)
		{
			return this;
		}

		/// <summary>
		/// True both for real nulls and for the values that GetValue maps to null, such as blank
		/// strings.
		/// </summary>
		public bool IsDBNull(int i)
		{
			var value = GetValue(i);

			return value == null;
		}

		public int FieldCount
		{
			get { return _props.Length; }
		}

		object IDataRecord.this[int i]
		{
			get { return GetValue(i); }
		}

		object IDataRecord.this[string name]
		{
			get
			{
				// An unknown name gives ordinal -1, and GetValue(-1) then throws
				// IndexOutOfRangeException.
				var i = GetOrdinal(name);

				return GetValue(i);
			}
		}

		public void Close()
		{

		}

		private readonly DataTable _table;

		/// <summary>
		/// Builds a table with the standard schema columns and one row per field holding its name,
		/// ordinal and CLR type, with AllowDBNull true and every other value null or false.
		/// </summary>
		DataTable InitSchemaTable()
		{
			var schemaTable = new DataTable("SchemaTable");

			schemaTable.Locale = CultureInfo.InvariantCulture;

			schemaTable.Columns.Add(new DataColumn(SchemaTableColumn.ColumnName, typeof(string)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableColumn.ColumnOrdinal, typeof(int)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableColumn.ColumnSize, typeof(int)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableColumn.NumericPrecision, typeof(short)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableColumn.NumericScale, typeof(short)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableColumn.DataType, typeof(Type)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableOptionalColumn.ProviderSpecificDataType, typeof(Type)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableColumn.NonVersionedProviderType, typeof(int)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableColumn.ProviderType, typeof(int)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableColumn.IsLong, typeof(bool)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableColumn.AllowDBNull, typeof(bool)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableOptionalColumn.IsReadOnly, typeof(bool)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableOptionalColumn.IsRowVersion, typeof(bool)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableColumn.IsUnique, typeof(bool)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableColumn.IsKey, typeof(bool)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableOptionalColumn.IsAutoIncrement, typeof(bool)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableOptionalColumn.IsHidden, typeof(bool)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableOptionalColumn.BaseCatalogName, typeof(string)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableColumn.BaseSchemaName, typeof(string)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableColumn.BaseTableName, typeof(string)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableColumn.BaseColumnName, typeof(string)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableOptionalColumn.BaseServerName, typeof(string)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableColumn.IsAliased, typeof(bool)));
			schemaTable.Columns.Add(new DataColumn(SchemaTableColumn.IsExpression, typeof(bool)));
			

			for (var ordinal = 0; ordinal < _props.Length; ordinal++)
			{
				var name = _props[ordinal].Item1.Name;
				var property = _props[ordinal].Item2;

				schemaTable.Rows.Add(
					name,
					ordinal,
					null,
					null,
					null,
					property.PropertyType,
					null,
					null,
					null,
					null,
					true,
					false,
					false,
					false,
					false,
					false,
					false,
					null,
					null,
					null,
					null,
					null,
					false,
					false);
			}

			return schemaTable;
		}

		public DataTable GetSchemaTable()
		{
			return _table;
		}

		/// <summary>
		/// There is never a second result set.
		/// </summary>
		public bool NextResult()
		{
			return false;
		}

		/// <summary>
		/// Moves to the next item; once the enumerator is exhausted IsClosed becomes true and later
		/// calls keep returning false.
		/// </summary>
		public bool Read()
		{
			var ok = _enumerator.MoveNext();

			if (ok)
			{
				_current = _enumerator.Current;
			}

			IsClosed = !ok;

			return ok;
		}

		public int Depth
		{
			// A fixed depth of 1 is reported.
			get { return 1; }
		}

		public bool IsClosed { get; private set; }

		/// <summary>
		/// -1 means that no statement changed any rows.
		/// </summary>
		public int RecordsAffected
		{
			get { return -1; }
		}
	}
}
