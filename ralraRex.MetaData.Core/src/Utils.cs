using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Win32;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Класс вспомогательных методов: чтение значений из строк, наборов данных и XML с
    /// приведением к типу, запись узлов XML, форматирование значений для SQL, пути и настройки.
    /// Значения NULL (DBNull) читаются как значения по умолчанию: null для строки, 0 для чисел,
    /// false, Guid.Empty, DateTime.MinValue.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Раздел реестра пользователя, в котором хранятся настройки форм.
        /// </summary>
        public const string REGISTRY_KEY = @"Software\ralraRex\Settings";

        /// <summary>
        /// Формат даты, который понимает SQL Server в тексте запроса и в XML.
        /// </summary>
        public const string SQL_DATE_FORMAT = "yyyy-MM-ddTHH:mm:ss.fff";

        private static readonly DateTime SqlMinDate = new DateTime(1753, 1, 1);

        /// <summary>
        /// Культура с точкой в качестве разделителя дробной части.
        /// </summary>
        public static readonly CultureInfo CultureInfoEn = CultureInfo.GetCultureInfo("en-US");

        #region XML: запись

        /// <summary>
        /// Добавляет корневой элемент в документ.
        /// </summary>
        public static XmlNode AddNode(this XmlDocument doc, string name)
        {
            return AddNode(doc, name, (string)null);
        }

        /// <summary>
        /// Добавляет в документ элемент с текстом; null даёт пустой элемент.
        /// </summary>
        public static XmlNode AddNode(this XmlDocument doc, string name, string value)
        {
            XmlElement node = doc.CreateElement(name);
            if (value != null)
                node.InnerText = value;
            doc.AppendChild(node);
            return node;
        }

        /// <summary>
        /// Добавляет дочерний элемент.
        /// </summary>
        public static XmlNode AddNode(this XmlNode root, string name)
        {
            return AddNode(root, name, (string)null);
        }

        /// <summary>
        /// Добавляет дочерний элемент с текстом; null даёт пустой элемент.
        /// </summary>
        public static XmlNode AddNode(this XmlNode root, string name, string value)
        {
            XmlDocument doc = root as XmlDocument;
            if (doc != null)
                return AddNode(doc, name, value);
            XmlElement node = root.OwnerDocument.CreateElement(name);
            if (value != null)
                node.InnerText = value;
            root.AppendChild(node);
            return node;
        }

        public static XmlNode AddNode(this XmlNode root, string name, long value)
        {
            return AddNode(root, name, value.ToString(CultureInfo.InvariantCulture));
        }

        public static XmlNode AddNode(this XmlNode root, string name, int value)
        {
            return AddNode(root, name, value.ToString(CultureInfo.InvariantCulture));
        }

        public static XmlNode AddNode(this XmlNode root, string name, short value)
        {
            return AddNode(root, name, value.ToString(CultureInfo.InvariantCulture));
        }

        public static XmlNode AddNode(this XmlNode root, string name, byte value)
        {
            return AddNode(root, name, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Число пишется с точкой: 12,5 даёт "12.5".
        /// </summary>
        public static XmlNode AddNode(this XmlNode root, string name, decimal value)
        {
            return AddNode(root, name, value.ToString(CultureInfo.InvariantCulture));
        }


        /// <summary>
        /// Логическое значение пишется как 1 или 0.
        /// </summary>
        public static XmlNode AddNode(this XmlNode root, string name, bool value)
        {
            return AddNode(root, name, value ? "1" : "0");
        }

        public static XmlNode AddNode(this XmlNode root, string name, Guid value)
        {
            return AddNode(root, name, value.ToString());
        }

        /// <summary>
        /// Дата пишется в формате SQL; DateTime.MinValue даёт пустой элемент.
        /// </summary>
        public static XmlNode AddNode(this XmlNode root, string name, DateTime value)
        {
            return AddNode(root, name, SqlDate(value));
        }







        /// <summary>
        /// Как AddNode, но пустая строка и null не создают элемента, и сервер получает NULL.
        /// </summary>
        public static XmlNode AddNodeEx(this XmlNode root, string name, string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            return AddNode(root, name, value);
        }

        /// <summary>
        /// Сериализует объект в строку XML (XmlSerializer); пара к FromXml.
        /// </summary>
        public static string ToXml<T>(T value)
        {
            XmlSerializer serializer = new XmlSerializer(value == null ? typeof(T) : value.GetType());
            using (StringWriter writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                serializer.Serialize(writer, value);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Восстанавливает объект из строки, записанной ToXml; пустая строка даёт default(T).
        /// </summary>
        public static T FromXml<T>(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return default(T);
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        public static string FormatXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return FormatXml(doc);
        }

        public static string FormatXml(XmlDocument doc)
        {
            StringWriter sw = new StringWriter();
            XmlTextWriter tx = new XmlTextWriter(sw);
            tx.Formatting = Formatting.Indented;
            doc.WriteTo(tx);
            return sw.ToString();
        }

        /// <summary>
        /// XPath параметра appSettings в конфигурационном файле приложения.
        /// </summary>
        public static string ConfigPath(string key)
        {
            return string.Format("/configuration/appSettings/add[@key='{0}']/@value", key);
        }

        #endregion

        #region XML: чтение

        public static string GetString(this XmlNode node, string nodeName)
        {
            return GetString(node, nodeName, null);
        }

        /// <summary>
        /// Текст узла по пути XPath; при отсутствии узла возвращается значение по умолчанию.
        /// </summary>
        public static string GetString(this XmlNode node, string nodeName, string defaultValue)
        {
            if (node == null)
                return defaultValue;
            XmlNode child = node.SelectSingleNode(nodeName);
            if (child == null)
                return defaultValue;
            return child.InnerText;
        }

        public static bool GetBool(this XmlNode node, string nodeName)
        {
            return GetBool(node, nodeName, false);
        }

        public static bool GetBool(this XmlNode node, string nodeName, bool defaultValue)
        {
            string val = GetString(node, nodeName);
            if (val == null)
                return defaultValue;
            val = val.Trim().ToLower();
            return val == "1" || val == "true";
        }

        public static decimal GetDecimal(this XmlNode node, string nodeName)
        {
            return GetDecimal(GetString(node, nodeName));
        }

        public static long GetLong(this XmlNode node, string nodeName)
        {
            return GetLong(GetString(node, nodeName));
        }

        public static int GetInt(this XmlNode node, string nodeName)
        {
            return GetInt(GetString(node, nodeName));
        }

        public static short GetShort(this XmlNode node, string nodeName)
        {
            return GetShort(GetString(node, nodeName));
        }

        public static Guid GetGuid(this XmlNode node, string nodeName)
        {
            return GetGuid(GetString(node, nodeName));
        }

        public static DateTime GetDate(this XmlNode node, string nodeName)
        {
            return GetDate(GetString(node, nodeName));
        }

        #endregion

        #region Строки таблиц и значения

        /// <summary>
        /// Строковое значение колонки; null для DBNull, отсутствующей строки или колонки.
        /// </summary>
        public static string GetString(this DataRow row, string columnName)
        {
            if (row == null || string.IsNullOrEmpty(columnName))
                return null;
            DataColumn col = row.Table.Columns[columnName];
            if (col == null)
                return null;
            return GetString(row[col]);
        }

        public static string GetString(this DataRow row, int index)
        {
            if (row == null || index < 0 || index >= row.Table.Columns.Count)
                return null;
            return GetString(row[index]);
        }

        public static string GetString(this object obj)
        {
            if (obj == null || obj == DBNull.Value)
                return null;
            return obj.ToString();
        }

        public static bool GetBool(this DataRow row, string columnName)
        {
            return GetBool(GetObject(row, columnName));
        }

        /// <summary>
        /// true для true, ненулевого числа, "1", "true", "yes", "да"; иначе false.
        /// </summary>
        public static bool GetBool(this object obj)
        {
            if (obj == null || obj == DBNull.Value)
                return false;
            if (obj is bool)
                return (bool)obj;
            if (obj is int || obj is long || obj is short || obj is byte || obj is decimal)
                return Convert.ToDecimal(obj) != 0;
            string val = obj.ToString().Trim().ToLower();
            return val == "1" || val == "true" || val == "yes" || val == "да";
        }

        /// <summary>
        /// 1/0, true/false, yes/no, да/нет, */(пусто); другое значение - ошибка.
        /// </summary>
        public static bool GetBoolExact(this object obj)
        {
            if (obj == null)
                return false;
            if (obj is bool)
                return (bool)obj;
            string val = obj.ToString().ToLower().Trim();
            int t;
            if (int.TryParse(val, NumberStyles.Any, null, out t))
                val = t.ToString();
            if (val == "1" || val == "true" || val == "yes" || val == "да" || val == "*")
                return true;
            if (val == "0" || val == "false" || val == "no" || val == "нет" || val == string.Empty)
                return false;
            throw new ArgumentException(string.Format("Значение [{0}] не может быть преобразовано в bool. Допустимые значения: 1/0, true/false, yes/no, да/нет, */(пусто)", val));
        }

        public static decimal GetDecimal(this DataRow row, string columnName)
        {
            return GetDecimal(GetObject(row, columnName));
        }

        /// <summary>
        /// Число из значения; строка читается и с точкой, и с запятой. Ошибка разбора даёт 0.
        /// </summary>
        public static decimal GetDecimal(this object obj)
        {
            if (obj == null || obj == DBNull.Value)
                return 0;
            if (obj is decimal)
                return (decimal)obj;
            if (obj is long)
                return (long)obj;
            if (obj is int)
                return (int)obj;
            if (obj is short)
                return (short)obj;
            if (obj is double)
                return Convert.ToDecimal((double)obj);
            if (obj is float)
                return Convert.ToDecimal((float)obj);
            return ParseDecimalCultureSafe(obj.ToString());
        }

        /// <summary>
        /// Разбирает число независимо от настроек машины: "1,5" и "1.5" дают 1.5, пробелы
        /// между разрядами пропускаются.
        /// </summary>
        public static decimal ParseDecimalCultureSafe(string value)
        {
            string v = (value ?? string.Empty).Replace(" ", string.Empty).Replace("\u00A0", string.Empty).Replace(",", ".");
            decimal result;
            decimal.TryParse(v, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
            return result;
        }

        public static long GetLong(this DataRow row, string columnName)
        {
            return GetLong(GetObject(row, columnName));
        }

        public static long GetLong(this DataRow row, int index)
        {
            if (row == null || index < 0 || index >= row.Table.Columns.Count)
                return 0;
            return GetLong(row[index]);
        }

        /// <summary>
        /// Значение первой колонки строки rowIndex таблицы tableIndex.
        /// </summary>
        public static long GetLong(this DataSet ds, int tableIndex, int rowIndex)
        {
            return GetLong(ds, tableIndex, rowIndex, 0);
        }

        public static long GetLong(this DataSet ds, int tableIndex, int rowIndex, int colIndex)
        {
            if (ds == null || tableIndex >= ds.Tables.Count)
                return 0;
            DataTable table = ds.Tables[tableIndex];
            if (rowIndex >= table.Rows.Count)
                return 0;
            return GetLong(table.Rows[rowIndex], colIndex);
        }

        public static long GetLong(this object obj)
        {
            if (obj == null || obj == DBNull.Value)
                return 0;
            if (obj is long)
                return (long)obj;
            if (obj is int)
                return (int)obj;
            if (obj is short)
                return (short)obj;
            if (obj is byte)
                return (byte)obj;
            if (obj is decimal)
                return (long)(decimal)obj;
            if (obj is double)
                return (long)(double)obj;
            if (obj is bool)
                return (bool)obj ? 1 : 0;
            if (obj is Enum)
                return Convert.ToInt64(obj);
            long result;
            long.TryParse(NormalizeNumber(obj), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
            return result;
        }

        /// <summary>
        /// Значение, выбранное запросом типа scalar: первая колонка первой строки первой таблицы.
        /// </summary>
        public static long GetScalar(DataSet ds)
        {
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return 0;
            return GetLong(ds.Tables[0].Rows[0], 0);
        }

        public static int GetInt(this DataRow row, string columnName)
        {
            return GetInt(GetObject(row, columnName));
        }

        public static int GetInt(this DataRow row, int index)
        {
            if (row == null || index < 0 || index >= row.Table.Columns.Count)
                return 0;
            return GetInt(row[index]);
        }

        public static int GetInt(this object obj)
        {
            if (obj == null || obj == DBNull.Value)
                return 0;
            if (obj is int)
                return (int)obj;
            if (obj is long)
                return (int)(long)obj;
            if (obj is short)
                return (short)obj;
            if (obj is byte)
                return (byte)obj;
            if (obj is decimal)
                return (int)(decimal)obj;
            if (obj is double)
                return (int)(double)obj;
            if (obj is bool)
                return (bool)obj ? 1 : 0;
            if (obj is Enum)
                return Convert.ToInt32(obj);
            int result;
            int.TryParse(NormalizeNumber(obj), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
            return result;
        }

        public static short GetShort(this object obj)
        {
            if (obj == null || obj == DBNull.Value)
                return 0;
            short result;
            short.TryParse(NormalizeNumber(obj), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
            return result;
        }

        public static Guid GetGuid(this DataRow row, string columnName)
        {
            return GetGuid(GetObject(row, columnName));
        }

        /// <summary>
        /// Guid из значения или строки; пустое и неразборчивое значение дают Guid.Empty.
        /// </summary>
        public static Guid GetGuid(this object obj)
        {
            if (obj == null || obj == DBNull.Value)
                return Guid.Empty;
            if (obj is Guid)
                return (Guid)obj;
            Guid result;
            if (Guid.TryParse(obj.ToString().Trim(), out result))
                return result;
            return Guid.Empty;
        }

        public static DateTime GetDate(this DataRow row, string columnName)
        {
            return GetDate(GetObject(row, columnName));
        }

        /// <summary>
        /// Имя файла, в котором недопустимые в имени символы заменены на replacement.
        /// </summary>
        public static string ReplaceInvalidFileNameChars(string fileName, char replacement)
        {
            if (string.IsNullOrEmpty(fileName))
                return fileName;
            char[] invalid = Path.GetInvalidFileNameChars();
            StringBuilder result = new StringBuilder(fileName.Length);
            foreach (char c in fileName)
                result.Append(Array.IndexOf(invalid, c) >= 0 ? replacement : c);
            return result.ToString();
        }

        /// <summary>
        /// Дата из значения; пустое значение даёт DateTime.MinValue.
        /// </summary>
        public static DateTime GetDate(this object date)
        {
            if (date == null || date == DBNull.Value)
                return DateTime.MinValue;
            if (date is DateTime)
                return (DateTime)date;
            string s = date.ToString().Trim();
            if (s.Length == 0)
                return DateTime.MinValue;
            DateTime result;
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return result;
            DateTime.TryParse(s, out result);
            return result;
        }

        /// <summary>
        /// Дата, которую может сохранить SQL Server: даты раньше 01.01.1753 дают DateTime.MinValue.
        /// </summary>
        public static DateTime GetSqlDate(DateTime value)
        {
            if (value.Date >= SqlMinDate)
                return value;
            return DateTime.MinValue;
        }

        /// <summary>
        /// true, если в таблице строки есть колонка с таким именем.
        /// </summary>
        public static bool HasField(this DataRow row, string columnName)
        {
            return row != null && !string.IsNullOrEmpty(columnName) && row.Table.Columns.Contains(columnName);
        }

        /// <summary>
        /// Значение колонки без приведения; null, если строки или колонки нет.
        /// </summary>
        public static object GetObject(this DataRow row, string columnName)
        {
            if (row == null || string.IsNullOrEmpty(columnName))
                return null;
            DataColumn col = row.Table.Columns[columnName];
            if (col == null)
                return null;
            return row[col];
        }

        public static string NormalizeNumber(object obj)
        {
            if (obj == null || obj == DBNull.Value)
                return null;
            return obj.ToString().Trim().Replace(",", ".");
        }

        /// <summary>
        /// Строка без пробелов по краям; null даёт пустую строку.
        /// </summary>
        public static string Normalize(string str)
        {
            if (str == null)
                return string.Empty;
            return str.Trim();
        }

        /// <summary>
        /// Описание значения перечисления из DescriptionAttribute, иначе его имя.
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            FieldInfo info = value.GetType().GetField(value.ToString());
            if (info != null)
            {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])info.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes.Length > 0)
                    return attributes[0].Description;
            }
            return value.ToString();
        }

        /// <summary>
        /// Значение перечисления enumType по числу; число вне перечисления даёт defaultValue.
        /// </summary>
        public static object EnumConvert(Type enumType, int value, int defaultValue)
        {
            if (Enum.IsDefined(enumType, value))
                return Enum.ToObject(enumType, value);
            return Enum.ToObject(enumType, defaultValue);
        }

        #endregion

        #region Значения для SQL

        /// <summary>
        /// Дата для текста запроса; DateTime.MinValue даёт null.
        /// </summary>
        public static string SqlDate(DateTime date)
        {
            if (date == DateTime.MinValue)
                return null;
            return date.ToString(SQL_DATE_FORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Как SqlDate, но и даты, которые SQL Server не хранит (раньше 1753 года), дают null.
        /// </summary>
        public static string SqlDateEx(DateTime date)
        {
            if (date == DateTime.MinValue || date < SqlMinDate)
                return null;
            return date.ToString(SQL_DATE_FORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Строка для литерала SQL: одинарные кавычки удваиваются.
        /// </summary>
        public static string SqlString(string str)
        {
            if (str == null)
                return null;
            return str.Replace("'", "''");
        }

        /// <summary>
        /// Число для текста запроса: с точкой и без разделителей разрядов.
        /// </summary>
        public static string SqlNumber(decimal value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string SqlNumber(decimal value, int decimals)
        {
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero).ToString("F" + decimals, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Округление по правилам SQL Server (половина - от нуля).
        /// </summary>
        public static decimal Round(decimal value, int decimals)
        {
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Округление до копеек так, как его делает SQL Server для decimal(…, 2).
        /// </summary>
        public static decimal RoundSqlDecimal2(decimal value)
        {
            return Round(value, 2);
        }

        /// <summary>
        /// Шаблон для LIKE по способу поиска: 'abc%', '%abc', '%abc%' или сам текст.
        /// </summary>
        public static string LikeFilter(ELikeTextOption option, string text)
        {
            if (text == null)
                text = string.Empty;
            switch (option)
            {
                case ELikeTextOption.StartWith:
                    return text + "%";
                case ELikeTextOption.EndWith:
                    return "%" + text;
                case ELikeTextOption.Both:
                    return "%" + text + "%";
                default:
                    return text;
            }
        }

        /// <summary>
        /// Добавляет имя пользователя Windows к имени приложения в строке подключения, чтобы
        /// сеанс на сервере было видно, чей он.
        /// </summary>
        public static string AddUserToAppNameInConnectionString(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
                return connectionString;
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
            string appName = string.IsNullOrEmpty(builder.ApplicationName) ? "ralraRex" : builder.ApplicationName;
            builder.ApplicationName = string.Format("{0} ({1})", appName, Environment.UserName);
            return builder.ConnectionString;
        }

        /// <summary>
        /// Выполняет скрипт по частям, разделённым строками GO.
        /// </summary>
        public static void ExecuteScript(string script, string connectionString)
        {
            string[] batches = Regex.Split(script ?? string.Empty, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                foreach (string batch in batches)
                {
                    if (batch.Trim().Length == 0)
                        continue;
                    using (SqlCommand command = new SqlCommand(batch, connection))
                    {
                        command.CommandTimeout = 0;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Выводит содержимое набора данных в трассировку.
        /// </summary>
        public static void TraceDataset(DataSet ds)
        {
            if (ds == null)
                return;
            foreach (DataTable table in ds.Tables)
            {
                Trace.WriteLine(string.Format("Таблица {0}, строк: {1}", table.TableName, table.Rows.Count));
                foreach (DataRow row in table.Rows)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (DataColumn col in table.Columns)
                    {
                        if (sb.Length > 0)
                            sb.Append("; ");
                        sb.AppendFormat("{0}={1}", col.ColumnName, row[col]);
                    }
                    Trace.WriteLine(sb.ToString());
                }
            }
        }

        #endregion

        #region Шифрование

        public static string Base64Hash(string val)
        {
            byte[] data = Encoding.Unicode.GetBytes(val);
            data = MD5.Create().ComputeHash(data);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Кодирует байты сложением по модулю 2 с ключом; повторное применение возвращает исходные.
        /// </summary>
        private static byte[] Encode(byte[] data)
        {
            byte[] result = new byte[data.Length];
            byte[] codes = Encoding.ASCII.GetBytes(Base64Hash("ENCODING_SALT_PLACEHOLDER"));
            for (int i = data.Length - 1; i >= 0; i--)
                result[i] = (byte)(data[i] ^ codes[i % codes.Length]);
            return result;
        }

        /// <summary>
        /// Шифрует строку настроек; результат начинается с "=".
        /// </summary>
        public static string Encrypt(string val)
        {
            if (string.IsNullOrEmpty(val))
                return val;
            return "=" + Convert.ToBase64String(Encode(Encoding.Unicode.GetBytes(val)));
        }

        /// <summary>
        /// Расшифровывает строку, записанную Encrypt; строка без "=" возвращается как есть.
        /// </summary>
        public static string Decrypt(string val)
        {
            if (string.IsNullOrEmpty(val) || !val.StartsWith("="))
                return val;
            return Encoding.Unicode.GetString(Encode(Convert.FromBase64String(val.Substring(1))));
        }

        #endregion

        #region Пути, реестр, типы

        /// <summary>
        /// Папка приложения.
        /// </summary>
        public static string AppDir()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Путь внутри папки приложения.
        /// </summary>
        public static string AppDir(string path)
        {
            return Path.Combine(AppDir(), path);
        }

        /// <summary>
        /// Временная папка программы; создаётся при первом обращении.
        /// </summary>
        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ralraRex");
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Папка настроек пользователя программы (по имени пользователя Name) в данных
        /// приложения Windows; создаётся при первом обращении. Без пользователя - общая папка.
        /// </summary>
        public static string ConfigDir(object user)
        {
            string userName = user == null ? null : (string)((dynamic)user).Name;
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ralraRex", "Config");
            if (!string.IsNullOrEmpty(userName))
            {
                foreach (char c in Path.GetInvalidFileNameChars())
                    userName = userName.Replace(c, '_');
                dir = Path.Combine(dir, userName);
            }
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Файл настроек fileName в папке настроек пользователя.
        /// </summary>
        public static string ConfigFile(object user, string fileName)
        {
            return Path.Combine(ConfigDir(user), fileName);
        }

        /// <summary>
        /// Удаляет файлы и вложенные папки; сама папка остаётся (создаётся, если её нет).
        /// </summary>
        public static void ClearFolder(string path)
        {
            DirectoryInfo dir = new DirectoryInfo(path);
            if (!dir.Exists)
            {
                dir.Create();
                return;
            }
            foreach (FileInfo file in dir.GetFiles())
            {
                file.Attributes = FileAttributes.Normal;
                file.Delete();
            }
            foreach (DirectoryInfo sub in dir.GetDirectories())
                sub.Delete(true);
        }

        /// <summary>
        /// Ищет файл по имени в папке приложения и её подпапках; null, если не найден.
        /// </summary>
        public static string FindFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return null;
            string direct = AppDir(fileName);
            if (File.Exists(direct))
                return direct;
            string[] found = Directory.GetFiles(AppDir(), Path.GetFileName(fileName), SearchOption.AllDirectories);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// Значение из реестра пользователя; null, если значения нет.
        /// </summary>
        public static string RegistryLoad(string name)
        {
            return RegistryLoad(name, null);
        }

        public static string RegistryLoad(string name, string defaultValue)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REGISTRY_KEY))
            {
                if (key == null)
                    return defaultValue;
                object value = key.GetValue(name);
                return value == null ? defaultValue : value.ToString();
            }
        }

        public static void RegistrySave(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(REGISTRY_KEY))
            {
                if (value == null)
                    key.DeleteValue(name, false);
                else
                    key.SetValue(name, value);
            }
        }

        /// <summary>
        /// true, если компонент открыт в дизайнере форм.
        /// </summary>
        public static bool IsDesignMode(Control control)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return true;
            for (Control c = control; c != null; c = c.Parent)
            {
                if (c.Site != null && c.Site.DesignMode)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Создаёт объект по имени типа вида "Тип" или "Тип, Сборка"; имя не задано - null.
        /// </summary>
        public static object CreateInstance(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
                return null;
            Type type = Type.GetType(typeName);
            if (type == null)
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = assembly.GetType(typeName);
                    if (type != null)
                        break;
                }
            }
            if (type == null)
                throw new TypeLoadException(string.Format("Не найден тип {0}", typeName));
            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// Создаёт объект типа typeName из сборки assemblyName (имя или файл в папке приложения);
        /// тип не задан - null.
        /// </summary>
        public static object CreateInstance(string assemblyName, string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
                return null;
            Assembly assembly;
            string file = assemblyName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || assemblyName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)
                ? AppDir(assemblyName) : AppDir(assemblyName + ".dll");
            if (File.Exists(file))
                assembly = Assembly.LoadFrom(file);
            else
                assembly = Assembly.Load(assemblyName);
            Type type = assembly.GetType(typeName, true);
            return Activator.CreateInstance(type);
        }

        #endregion

        #region База данных

        /// <summary>
        /// База программы, из которой Utils читает данные предприятия (IsContractorSelf). Клиент
        /// задаёт её при запуске (MetaData.Client, AppManager).
        /// </summary>
        public static IDataService DataService { get; set; }

        /// <summary>
        /// true, если контрагент с глобальным кодом idContractorGlobal - одно из своих юрлиц
        /// предприятия (функция базы IS_CONTRACTOR_SELF); контрагента нет в базе - false.
        /// </summary>
        public static bool IsContractorSelf(Guid idContractorGlobal)
        {
            if (DataService == null)
                throw new InvalidOperationException("Не задана база данных программы");
            MetaParameter parameter = new MetaParameter();
            parameter.Name = "@ID_CONTRACTOR_GLOBAL";
            parameter.Type = EDbType.Guid;
            parameter.Value2 = idContractorGlobal;
            DataSet ds = DataService.Execute(
                "SELECT dbo.IS_CONTRACTOR_SELF(C.ID_CONTRACTOR) FROM dbo.CONTRACTOR C WHERE C.ID_CONTRACTOR_GLOBAL = @ID_CONTRACTOR_GLOBAL",
                new List<MetaParameter> { parameter });
            if (ds == null || ds.Tables.Count == 0)
                return false;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (GetBool(row[0]))
                    return true;
            }
            return false;
        }

        #endregion
    }
}
