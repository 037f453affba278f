/*
 * Base for Kz.DB and Kz.AsyncDB requests. Parameters, return types and an optional connection
 * string build up in fields through protected setters. CreateCommand turns them into a fresh
 * SqlCommand for each execution. Read walks every result set of the reader in order and pairs the
 * set number with ReturnTypes to choose how each row is mapped. Each row becomes a DataRowEntity
 * carrying the mapped object, its ID, its parent ID and the set number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml;
using ralraRex.Kiz.AppConfig;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Запрос к базе SQL Server: хранимая процедура или текст, параметры, типы строк результата.
    /// Строки результата разбираются в <see cref="DataRowEntity"/>: набор результатов i - в объект типа
    /// ReturnTypes[i] (свойства заполняются по именам столбцов без учета регистра и "_"), простой тип -
    /// значением первого столбца, без типа - в словарь столбцов.
    /// </summary>
    public abstract class MSSQLCommand
    {
        /// <summary>Время ожидания выполнения, секунд.</summary>
        public const int TimeoutSeconds = 300;

        /// <summary>
        /// Kept in Param call order and reused by every CreateCommand call.
        /// </summary>
        readonly List<SqlParameter> _parameters = new List<SqlParameter>();
        /// <summary>
        /// Empty means every result set maps rows to column dictionaries.
        /// </summary>
        Type[] _returnTypes = new Type[0];
        /// <summary>
        /// Null falls back to the ConnectionString setting.
        /// </summary>
        string _connectionString;

        protected MSSQLCommand(string text, CommandType type)
        {
            Text = text;
            Type = type;
        }

        public string Text { get; private set; }

        public CommandType Type { get; private set; }

        /// <summary>Строка подключения: заданная явно или настройка <see cref="ConnectionString"/> (расшифрованная).</summary>
        protected string Connection
        {
            get
            {
                // The getter runs again on each execution, so the setting is re-read and decrypted
                // every time unless an explicit string was set.
                var value = _connectionString ?? Decrypt(Kz<ConnectionString>.As);
                if (string.IsNullOrWhiteSpace(value))
                    throw new GTINException("В конфиге не указана строка подключения к БД (нода <ConnectionString>)");
                return value;
            }
        }

        /// <summary>
        /// The setting as the back office reads it (072's Configuration): a string stored with the
        /// encryption marker is decrypted by RijndaelSimple2.DecryptWithMarker. That assembly
        /// references this one, so its method is found by name where the program carries it.
        /// </summary>
        static string Decrypt(string value)
        {
            var method = System.Type.GetType("ralraRex.Common.RijndaelSimple2, ralraRex.Common")?.GetMethod("DecryptWithMarker");
            // If that type is absent, the setting string is used as-is.
            return method == null ? value : (string)method.Invoke(null, new object[] { value });
        }

        protected void SetConnectionString(string connectionString)
        {
            _connectionString = connectionString;
        }

        protected void AddParameter(string name, object value, SqlDbType? type)
        {
            // An XmlNode, for example one built with Kz.Xml.AddNode, is sent as its OuterXml text
            // and typed Xml unless the caller chose another type.
            var node = value as XmlNode;
            if (node != null)
            {
                value = node.OuterXml;
                type = type ?? SqlDbType.Xml;
            }

            // A null Value on a SqlParameter means the parameter is not sent at all. DBNull.Value
            // makes SQL receive NULL instead.
            var parameter = new SqlParameter(name, value ?? DBNull.Value);
            if (type.HasValue)
                parameter.SqlDbType = type.Value;
            _parameters.Add(parameter);
        }

        protected void SetReturnTypes(Type[] types)
        {
            // Null becomes an empty array so the index check in Read needs no null test.
            _returnTypes = types ?? new Type[0];
        }

        protected SqlCommand CreateCommand(SqlConnection connection)
        {
            var command = new SqlCommand(Text, connection)
            {
                CommandType = Type,
                CommandTimeout = TimeoutSeconds
            };
            foreach (var parameter in _parameters)
                command.Parameters.Add(((ICloneable)parameter).Clone());
            return command;
        }

        protected List<DataRowEntity> Read(IDataReader reader)
        {
            var result = new List<DataRowEntity>();
            var index = 0;
            do
            {
                // Result sets beyond ReturnTypes get no type. With ReturnTypes(typeof(Doc)) and
                // two result sets, set 0 maps to Doc and set 1 maps to dictionaries.
                var type = index < _returnTypes.Length ? _returnTypes[index] : null;
                var columns = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray();
                while (reader.Read())
                {
                    // Case-insensitive keys. If two columns share a name, the later column's value
                    // wins.
                    var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (var i = 0; i < columns.Length; i++)
                        values[columns[i]] = reader.IsDBNull(i) ? null : reader.GetValue(i);

                    // The parent key comes from ID_PARENT, or from PARENT_ID when ID_PARENT is
                    // missing or NULL. The last argument is the result-set number.
                    result.Add(new DataRowEntity(
                        Map(type, values, reader),
                        Key(values, "ID"),
                        Key(values, "ID_PARENT") ?? Key(values, "PARENT_ID"),
                        index));
                }
                // The count advances even for an empty result set, so later sets stay aligned with
                // ReturnTypes.
                index++;
            }
            while (reader.NextResult());
            return result;
        }

        static string Key(Dictionary<string, object> values, string name)
        {
            object value;
            // A missing or NULL column yields null. Other values become invariant-culture strings,
            // so an ID of 42 becomes "42".
            return values.TryGetValue(name, out value) && value != null ? GTINUtils.ToInvariantString(value) : null;
        }

        static object Map(Type type, Dictionary<string, object> values, IDataRecord record)
        {
            if (type == null)
                return values;

            // Simple types take only the first column. For example, ReturnTypes(typeof(int)) with
            // SELECT COUNT(*) yields the count as an int.
            if (IsSimple(type))
                return record.FieldCount == 0 || record.IsDBNull(0) ? null : Convert(record.GetValue(0), type);

            var entity = Activator.CreateInstance(type);
            // Underscores are stripped so that column ID_PARENT matches property IdParent. Columns
            // that collide after stripping, such as A_B and AB, make ToDictionary throw
            // ArgumentException.
            var byName = values.ToDictionary(x => Normalize(x.Key), x => x.Value, StringComparer.OrdinalIgnoreCase);
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                object value;
                // Read-only properties, indexers and properties without a matching column are left
                // untouched.
                if (!property.CanWrite || property.GetIndexParameters().Length > 0 || !byName.TryGetValue(Normalize(property.Name), out value))
                    continue;
                // NULL columns leave the property at its constructed value.
                if (value == null)
                    continue;

                property.SetValue(entity, Convert(value, property.PropertyType), null);
            }
            return entity;
        }

        static string Normalize(string name)
        {
            return name.Replace("_", string.Empty);
        }

        static object Convert(object value, Type type)
        {
            // Conversion goes through GTINUtils.As<T>, closed over the target type by reflection
            // on each call.
            var method = typeof(GTINUtils).GetMethod("As").MakeGenericMethod(type);
            return method.Invoke(null, new[] { value });
        }

        static bool IsSimple(Type type)
        {
            // Nullable types are unwrapped, so int? and DateTime? count as simple.
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                   || type == typeof(DateTime) || type == typeof(Guid) || type == typeof(byte[]);
        }
    }
}
