/*
 * Presents an in-memory List<T> as a forward-only IDataReader, so code that pulls rows and a
 * schema table from a reader can consume plain objects. Only properties of T marked with
 * DataReaderPropertyAttribute become columns, and the constructor builds the schema table once,
 * with one row per column. Read advances a single cursor index that every getter uses to pick the
 * current item. GetValue turns empty Guid and DateTime.MinValue into null, and the typed getters,
 * IsDBNull and both indexers all go through it. Close and Dispose do nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace ralraRex.PriceList.PriceList.BusinessObjects
{
    /// <summary>
    /// A marker with no data: only its presence on a property of T makes that property a reader
    /// column.
    /// </summary>
    public class DataReaderPropertyAttribute : Attribute
    {
        public DataReaderPropertyAttribute() { }
    }

    public class ListDataReader<T> : IDataReader
    {
        readonly List<T> _items;
        readonly PropertyInfo[] _props;
        /// <summary>
        /// Position of the current item in _items; -1 means before the first row.
        /// </summary>
        int _currentIndex;
        readonly DataTable _table;

        public ListDataReader(List<T> items)
        {
            _items = items;
            var propertyInfos = new List<PropertyInfo>();
            // Column ordinals follow whatever order GetProperties returns, not the order the
            // properties are declared in.
            foreach (var propertyInfo in typeof(T).GetProperties())
            {
                var dataReaderPropertyAttribute = Attribute.GetCustomAttribute(propertyInfo, typeof(DataReaderPropertyAttribute));
                if (dataReaderPropertyAttribute != null)
                    propertyInfos.Add(propertyInfo);
            }
            _props = propertyInfos.ToArray();
            // Starting at -1 makes the first Read land on item 0.
            _currentIndex = -1;

            _table = new DataTable("SchemaTable")
            {
                Locale = CultureInfo.InvariantCulture
            };
            // Column names come from the SchemaTableColumn and SchemaTableOptionalColumn
            // constants, so consumers find the schema fields under their standard names.
            _table.Columns.Add(new DataColumn(SchemaTableColumn.ColumnName, typeof(string)));
            _table.Columns.Add(new DataColumn(SchemaTableColumn.ColumnOrdinal, typeof(int)));
            _table.Columns.Add(new DataColumn(SchemaTableColumn.ColumnSize, typeof(int)));
            _table.Columns.Add(new DataColumn(SchemaTableColumn.NumericPrecision, typeof(short)));
            _table.Columns.Add(new DataColumn(SchemaTableColumn.NumericScale, typeof(short)));
            _table.Columns.Add(new DataColumn(SchemaTableColumn.DataType, typeof(Type)));
            _table.Columns.Add(new DataColumn(SchemaTableOptionalColumn.ProviderSpecificDataType, typeof(Type)));
            _table.Columns.Add(new DataColumn(SchemaTableColumn.NonVersionedProviderType, typeof(int)));
            _table.Columns.Add(new DataColumn(SchemaTableColumn.ProviderType, typeof(int)));
            _table.Columns.Add(new DataColumn(SchemaTableColumn.IsLong, typeof(bool)));
            _table.Columns.Add(new DataColumn(SchemaTableColumn.AllowDBNull, typeof(bool)));
            _table.Columns.Add(new DataColumn(SchemaTableOptionalColumn.IsReadOnly, typeof(bool)));
            _table.Columns.Add(new DataColumn(SchemaTableOptionalColumn.IsRowVersion, typeof(bool)));
            _table.Columns.Add(new DataColumn(SchemaTableColumn.IsUnique, typeof(bool)));
            _table.Columns.Add(new DataColumn(SchemaTableColumn.IsKey, typeof(bool)));
            _table.Columns.Add(new DataColumn(SchemaTableOptionalColumn.IsAutoIncrement, typeof(bool)));
            _table.Columns.Add(new DataColumn(SchemaTableOptionalColumn.IsHidden, typeof(bool)));
            _table.Columns.Add(new DataColumn(SchemaTableOptionalColumn.BaseCatalogName, typeof(string)));
            _table.Columns.Add(new DataColumn(SchemaTableColumn.BaseSchemaName, typeof(string)));
            _table.Columns.Add(new DataColumn(SchemaTableColumn.BaseTableName, typeof(string)));
            _table.Columns.Add(new DataColumn(SchemaTableColumn.BaseColumnName, typeof(string)));
            _table.Columns.Add(new DataColumn(SchemaTableOptionalColumn.BaseServerName, typeof(string)));
            _table.Columns.Add(new DataColumn(SchemaTableColumn.IsAliased, typeof(bool)));
            _table.Columns.Add(new DataColumn(SchemaTableColumn.IsExpression, typeof(bool)));

            for (var i = 0; i < _props.Length; i++)
            {
                var p = _props[i];

                // The values are positional and must stay in the same order as the Columns.Add
                // calls above, or they land in the wrong schema fields.
                _table.Rows.Add(p.Name              //ColumnName
                                , i                 //ColumnOrdinal
                                , null              //ColumnSize
                                , null              //NumericPrecision
                                , null              //NumericScale
                                , p.PropertyType    //DataType
                                , null              //ProviderSpecificDataType
                                , null              //NonVersionedProviderType
                                , null              //ProviderType
                                , null              //IsLong
                                , true              //AllowDBNull
                                , false             //IsReadOnly
                                , false             //IsRowVersion
                                , false             //IsUnique
                                , false             //IsKey
                                , false             //IsAutoIncrement
                                , false             //IsHidden
                                , null              //BaseCatalogName
                                , null              //BaseSchemaName
                                , null              //BaseTableName
                                , null              //BaseColumnName
                                , null              //BaseServerName
                                , false             //IsAliased
                                , false);           //IsExpression
            }
        }

        public void Dispose()
        {
        }

        public string GetName(int i)
        {
            // i indexes _props directly, so an ordinal outside 0..FieldCount-1 throws
            // IndexOutOfRangeException.
            return _props[i].Name;
        }

        public string GetDataTypeName(int i)
        {
            // This is the CLR type name, such as "System.Int32" or
            // "System.Nullable`1[System.Guid]", not a database type name.
            return GetFieldType(i).ToString();
        }

        public Type GetFieldType(int i)
        {
            return _props[i].PropertyType;
        }

        public object GetValue(int i)
        {
            // Reads the property from the item at the cursor through reflection, so Read must have
            // been called first.
            var value = _props[i].GetValue(_items[_currentIndex], null);
            var type = GetFieldType(i);
            // The check uses the declared type, so a Guid? or DateTime? property holding
            // Guid.Empty or DateTime.MinValue is returned unchanged, because its type is
            // Nullable<T>.
            if(type == typeof(Guid) && (Guid) value == Guid.Empty)
                return null;
            if(type == typeof(DateTime) && (DateTime) value == DateTime.MinValue)
                return null;
            
            return value;
        }

        public int GetValues(object[] values)
        {
            // Assumes values has at least FieldCount slots. Returns the number of columns written,
            // not values.Length.
            for (var i = 0; i < _props.Length; i++)
                values[i] = GetValue(i);

            return _props.Length;
        }

        public int GetOrdinal(string name)
        {
            // Matches names case-insensitively and returns -1 when no property matches.
            return Array.FindIndex(_props, x => x.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
        }

        public bool GetBoolean(int i)
        {
            // Convert.ToBoolean(null) gives false, so a null value reads as false. The numeric
            // Convert-based getters below likewise read null as 0.
            return Convert.ToBoolean(GetValue(i));
        }

        public byte GetByte(int i)
        {
            return Convert.ToByte(GetValue(i));
        }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            // Encodes the value's string form with Encoding.Default. It copies bytes from
            // fieldOffset into buffer starting at bufferoffset, stopping after length bytes or at
            // the end of the data. For example, "abc" with fieldOffset 1 and length 5 copies 'b'
            // and 'c' and returns 2.
            var stringValue = GetString(i);
            var bytes = Encoding.Default.GetBytes(stringValue);
            var maxLength = bufferoffset;
            var actualLength = 0;
            for (var index = (int) fieldOffset; index < fieldOffset + length; index++)
            {
                if(index >= bytes.Length)
                    break;
                buffer[maxLength] = bytes[index];
                maxLength++;
                actualLength++;
            }
            return actualLength;
        }

        public char GetChar(int i)
        {
            return Convert.ToChar(GetValue(i));
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            var stringValue = GetString(i);
            // Works like GetBytes on characters. A null buffer only counts, so a caller can learn
            // how many characters are available from fieldoffset without copying them.
            var maxLength = bufferoffset;
            var actualLength = 0;
            for (var index = (int) fieldoffset; index < fieldoffset + length; index++)
            {
                if (index >= stringValue.Length)
                    break;
                if(buffer != null)
                    buffer[maxLength] = stringValue[index];
                maxLength++;
                actualLength++;
            }
            return actualLength;
        }

        public Guid GetGuid(int i)
        {
            // Unboxes directly instead of converting, so it needs a non-null Guid. Guid.Empty
            // reaches this cast as null because of GetValue.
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

        public float GetFloat(int i)
        {
            // Unboxes rather than converts, so the property must hold exactly a float.
            return (float)GetValue(i);
        }

        public double GetDouble(int i)
        {
            return Convert.ToDouble(GetValue(i));
        }

        public string GetString(int i)
        {
            // Convert.ToString(null) gives an empty string, so GetBytes and GetChars report 0 for
            // null values.
            return Convert.ToString(GetValue(i));
        }

        public decimal GetDecimal(int i)
        {
            return Convert.ToDecimal(GetValue(i));
        }

        public DateTime GetDateTime(int i)
        {
            // Convert.ToDateTime(null) gives DateTime.MinValue, which turns the null that GetValue
            // made for MinValue back into MinValue.
            return Convert.ToDateTime(GetValue(i));
        }

        public IDataReader GetData(int i)
        {
            // Returns this same reader whatever i is, not a nested reader.
            return this;
        }

        public bool IsDBNull(int i)
        {
            // Null is the only null marker this reader produces; DBNull.Value is never returned.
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
                // An unknown name gives ordinal -1, which then goes straight to GetValue.
                var ordinal = GetOrdinal(name);
                return GetValue(ordinal);
            }
        }

        public void Close()
        {
        }

        public DataTable GetSchemaTable()
        {
            // Every call returns the same DataTable instance that was built in the constructor.
            return _table;
        }

        public bool NextResult()
        {
            // There is only ever one result set.
            return false;
        }

        public bool Read()
        {
            // Each call moves the cursor one step. It returns false once the cursor passes the
            // last item and keeps counting if called again.
            _currentIndex++;
            return _currentIndex < _items.Count;
        }

        public int Depth
        {
            get { return 1; }
        }

        public bool IsClosed
        {
            // With an empty list this is false until the first Read moves the cursor from -1 to 0.
            // Close has no effect on it.
            get { return _currentIndex >= _items.Count; }
        }

        public int RecordsAffected
        {
            // -1 is the usual IDataReader value when no rows were inserted, changed or deleted.
            get { return -1; }
        }
    }
}
