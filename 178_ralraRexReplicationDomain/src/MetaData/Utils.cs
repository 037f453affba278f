/*
 * Static helpers that move values between XML nodes, DataRow and SqlDataReader fields, and SQL
 * text. Missing rows, columns, nodes and DBNull are turned into null, 0, false, Guid.Empty or
 * DateTime.MinValue rather than exceptions. Typed getters funnel through a few core converters:
 * GetString(XmlNode, name) feeds every XML overload, and GetLong, GetInt and GetDecimal(object)
 * check the boxed type before falling back to string parsing. The date formatters treat
 * DateTime.MinValue as "no value" and return null for it. A reversible XOR encoding pair, MD5 and
 * Base64 helpers and RSA signing complete the class. The lazily built
 * NumberFormatInfoDefault.Instance is the only shared state.
 */
using System;
using System.Security.Cryptography;
using System.Text; 
using System.IO;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Net;
using System.Data.SqlClient;
using System.Data;

namespace ralraRex.Replication.Domain.MetaData
{
    /// <summary>
    /// Класс вспомогательных методов.
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// Hashes the UTF-16LE bytes of val with MD5. The 16-byte digest always encodes to a
        /// 24-character Base64 string. A new MD5 instance is created on each call.
        /// </summary>
        public static string Base64Hash(string val)
        {
            byte[] data = Encoding.Unicode.GetBytes(val);

            data = System.Security.Cryptography.MD5.Create().ComputeHash(data);
            string hcode = Convert.ToBase64String(data);

            return hcode;
        }

        /// <summary>
        /// GetBase64 and GetStringFromBase64 are inverses because both use Encoding.Unicode. Text
        /// encoded with another charset decodes wrongly here.
        /// </summary>
        public static string GetBase64(string val)
        {
            byte[] data = Encoding.Unicode.GetBytes(val);
            string b64 = Convert.ToBase64String(data);
            return b64;
        }

        public static string GetStringFromBase64(string val)
        {
            byte[] b64 = Convert.FromBase64String(val);
            string str = Encoding.Unicode.GetString(b64);
            return str;
        }

        /// <summary>Encode <paramref name="data"/> bytes</summary>
        /// <param name="data">Bytes for recoding</param>
        /// <returns>Encoded bytes</returns>
        private static byte[] Encode(byte[] data)
        {
            /*
            * XOR - аддитивное шифрование.
            * 
            * - Закодированный байт = оригинальный байт XOR код
            * - Оригинальный байт = закодированный байт XOR код
            */
            byte[] result = new byte[data.Length];
            // The key bytes are the ASCII form of a 24-character Base64 MD5 string, so codes
            // always has length 24 and the key repeats every 24 data bytes.
            byte[] codes = Encoding.ASCII.GetBytes(Base64Hash("ENCODING_SALT_PLACEHOLDER"));
            var codesLen = codes.Length;
            // Each byte depends only on its own index, so the loop direction does not change the
            // result. Because XOR is its own inverse, calling Encode twice returns the original
            // bytes.
            for (int i = data.Length - 1; i >= 0; i--)
            {
                // Example: data byte 0x41 at index 25 is XORed with codes[1], since 25 % 24 = 1.
                result[i] = (byte) (data[i] ^ codes[i % codesLen]);
            }
            return result;
        }

        public static string Encrypt(string val)
        {
            // The empty string is checked first and stays empty, and null stays null, so neither
            // ever receives the "=" prefix.
            if (val == "")
                return "";
            if (val == null)
                return null;
            byte[] data = Encode(Encoding.Unicode.GetBytes(val));
            // The leading "=" marks a value as encoded. Decrypt relies on it to tell encoded text
            // from plain text.
            val = "=" + Convert.ToBase64String(data);
            return val;
        }

        public static string Decrypt(string val)
        {
            try
            {
                if (val == "")
                    return "";
                if (val == null)
                    return null;
                // Text without the "=" prefix is returned unchanged, so plain values pass through
                // Decrypt untouched.
                if (!val.StartsWith("="))
                    return val;
                // The prefix is stripped before Base64 decoding. Malformed Base64 after it raises
                // FormatException, which the catch passes on to the caller.
                byte[] data = Encode(Convert.FromBase64String(val.Substring(1)));
                val = Encoding.Unicode.GetString(data);
                return val;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Parses the string and reformats it through the XmlDocument overload. Invalid XML throws
        /// XmlException from LoadXml.
        /// </summary>
        public static string FormatXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return FormatXml(doc);
        }

        public static string FormatXml(XmlDocument doc)
        {
            StringWriter sw = new StringWriter();
            // Formatting.Indented uses the writer's default indentation of two spaces per level.
            XmlTextWriter tx = new XmlTextWriter(sw);
            tx.Formatting = Formatting.Indented;
            doc.WriteTo(tx);
            return sw.ToString();
        }

        /// <summary>
        /// Applies the XSLT stylesheet at xsltFile to xmlDoc and writes the result to outFile,
        /// replacing any existing file.
        /// </summary>
        public static void Transform(XmlDocument xmlDoc, string xsltFile, string outFile)
        {
            //удаляем файл
            if (File.Exists(outFile))
                File.Delete(outFile);

            using (StreamWriter w = new StreamWriter(outFile))
            {
                XPathDocument doc = new XPathDocument(new XmlNodeReader(xmlDoc));

                XslCompiledTransform xslDoc = new XslCompiledTransform();

                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs in the stylesheet file are ignored rather than processed, so a stylesheet
                // that declares one still loads.
                settings.DtdProcessing = DtdProcessing.Ignore;
                XmlReader reader = XmlReader.Create(xsltFile, settings);
                xslDoc.Load(reader);
                // No XsltArgumentList is passed, so stylesheet parameters keep their defaults.
                xslDoc.Transform(doc, null, w);
            }
        }

        /// <summary>
        /// Корректирует дату для SQL 
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string SqlDate(DateTime date)
        {
            // DateTime.MinValue stands for "no date" and becomes null, so the caller can emit SQL
            // NULL instead of a literal.
            if (date == DateTime.MinValue)
                return null;
            return date.ToString("yyyy-MM-ddTHH:mm:ss.fff");
        }

        /// <summary>
        /// Корректирует дату для SQL - дополнительная проверка
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string SqlDateEx(DateTime date)
        {
            // Also returns null for any date before 1753-01-01, the lower bound of the SQL Server
            // datetime type. For example, a year-1700 value yields null.
            if (date == DateTime.MinValue || date < new DateTime(1753, 1, 1))
                return null;
            return date.ToString("yyyy-MM-ddTHH:mm:ss.fff");
        }

        /// <summary>
        /// Корректирует дату для SQL 
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string SqlDateShort(DateTime date)
        {
            // Keeps only the date part; the time of day is dropped from the text.
            if (date == DateTime.MinValue)
                return null;
            return date.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Корректирует дату для SQL открытие периода даты (00:00:00) 
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string SqlDateBeg(DateTime date)
        {
            if (date == DateTime.MinValue)
                return null;
            // The "00:00:00" part is written literally. A value at 15:30 is printed with the time
            // 00:00:00, which opens the period at the start of that day.
            return date.ToString("yyyy-MM-ddT00:00:00");
        }

        public static string SqlString(string str)
        {
            if (str == null)
                return null;
            // Doubles every single quote so the text can sit inside a T-SQL string literal. For
            // example, it's becomes it''s. Surrounding quotes are not added.
            str = str.Replace("'", "''");
            return str;
        }

        public static string GetString(XmlNode node, string nodeName)
        {
            return GetString(node, nodeName, null);
        }

        public static string GetString(XmlNode node, string nodeName, string defaultValue)
        {
            if (node == null)
                return defaultValue;
            // nodeName is an XPath expression evaluated relative to node, and only the first match
            // is used.
            XmlNode child = node.SelectSingleNode(nodeName);
            if (child == null)
                return defaultValue;
            return child.InnerText;
        }

        /// <summary>
        /// Возвращает строковое значение поля у записи SqlDataReader
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static string GetString(SqlDataReader reader, int index)
        {
            if (reader.IsDBNull(index))
                return null;
            return reader.GetString(index);
        }

        public static string GetString(DataRow row, int ind)
        {
            return GetString(row[ind]);
        }

        public static string GetString(DataRow row, string columnName)
        {
            if (row == null)
                return null;
            if (string.IsNullOrEmpty(columnName))
                return null;
            // Looking up a missing column name returns null instead of throwing, which is why a
            // missing column yields null here.
            DataColumn col = row.Table.Columns[columnName];
            if (col == null)
                return null;
            object obj = row[columnName];
            // DBNull.Value is mapped to null, so callers see a single "no value" marker.
            if (obj == null || obj == DBNull.Value)
                return null;
            return obj.ToString();
        }

        /// <summary>
        /// Получить строку
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string GetString(object obj)
        {
            if (obj == null || obj == DBNull.Value)
                return null;
            return obj.ToString();
        }

        public static bool GetBool(XmlNode node, string nodeName)
        {
            return GetBool(node, nodeName, false);
        }

        public static bool GetBool(XmlNode node, string nodeName, bool defaultValue)
        {
            // Gets null for a missing node or a null node; only then does the default apply.
            string val = GetString(node, nodeName);//значение или nul
            if (val == null)
                return defaultValue;
            val = val.ToLower();
            // Only "1" and "true" in any letter case count as true. Unlike GetBool(object), "yes"
            // and "да" give false here.
            return val == "1" || val == "true";
        }

        public static bool GetBool(DataRow row, string colName)
        {
            // GetString turns DBNull and missing columns into null, which GetBool(object) then
            // maps to false.
            object val = GetString(row, colName);
            return GetBool(val);
        }

        /// <summary>
        /// 1/0, true/false, yes/no, да/нет, */(empty)
        /// </summary>
        public static bool GetBoolExact(object obj)
        {
            if (obj == null)
                return false;
            if (obj is bool)
                return (bool)obj;
            // Accepts 1/0, true/false, yes/no, да/нет, and "*" or an empty string. Input is
            // lower-cased and trimmed before matching.
            string val = obj.ToString().ToLower().Trim();
            //если число, то приводим к нормлаьному виду, чтобы 1.1, 001, 01.1 и т.д. преобразовывалось в 1
            int t;
            // The parse uses the current culture because the provider is null. Example: "001"
            // parses to 1, becomes "1" and yields true.
            if (int.TryParse(val, System.Globalization.NumberStyles.Any, null, out t))
                //корректный формат числа будет зависить от текущих настроек машины
                val = t.ToString();
            if (val == "1" || val == "true" || val == "yes" || val == "да" || val.Equals("*"))
                return true;
            else if (val == "0" || val == "false" || val == "no" || val == "нет" || val.Equals(string.Empty))
                return false;

            // Anything outside the accepted sets, such as "maybe", throws ArgumentException rather
            // than defaulting to false.
            throw new ArgumentException($"Значение [{val}] не может быть преобразовано в bool. Список допустимых значений для перобразования: {"1/0, true/false, yes/no, да/нет, */(пусто)"}");
        }

        public static bool GetBool(object obj)
        {
            if (obj == null)
                return false;
            string val = obj.ToString().ToLower();
            // No trimming is done here, so " 1" returns false while "1" returns true. Every
            // unrecognised value is false.
            if (val == "1" || val == "true" || val == "yes" || val == "да")
                return true;
            return false;
        }

        public static decimal GetDecimal(XmlNode node, string nodeName)
        {
            string str = GetString(node, nodeName);
            return GetDecimal(str);
        }

        public static decimal GetDecimal(DataRow row, string columnName)
        {
            if (row == null)
                return 0;
            if (string.IsNullOrEmpty(columnName))
                return 0;
            DataColumn col = row.Table.Columns[columnName];
            if (col == null)
                return 0;
            return GetDecimal(row[columnName]);
        }

        public static decimal GetDecimal(object obj)
        {
            // Boxed decimal, long, int and double values are converted directly; anything else
            // goes through the string parser below.
            if (obj == null || obj == DBNull.Value)
                return 0;
            //Если объект является значением этого типа, метод Convert.ToDecimal просто его вернет без проверки по сложным локалям культур. 
            //Поэтому в этом случае вызов можно обойти.
            if (obj is decimal)
                return (decimal)obj;
            else if(obj is long)
                return (long)obj;
            else if (obj is int)
                return (decimal)(int)obj;
            else if (obj is double)
                return Convert.ToDecimal((double) obj);
            else
                return NumberFormatInfoDefault.GetDecimal(obj.ToString());
        }

        /// <summary>
        /// Класс для работы с числами (парсинг, вывод)
        /// </summary>
        private class NumberFormatInfoDefault
        {
            /// <summary>
            /// LockObj guards the lazy creation of the shared format instance.
            /// </summary>
            private static readonly object LockObj = new object();
            private static global::System.Globalization.NumberFormatInfo _instance;

            public static global::System.Globalization.NumberFormatInfo Instance
            {
                get
                {
                    // The double-checked null test lets later reads skip the lock once the
                    // instance exists.
                    if (_instance == null)
                        lock (LockObj)
                            if (_instance == null)
                            {
                                // A new NumberFormatInfo is culture-independent. Setting "." as
                                // the decimal separator and removing the group separator makes
                                // parsing the same on every machine.
                                _instance = new NumberFormatInfo();
                                //1,131212[21]
                                _instance.NumberDecimalSeparator = ".";
                                //1 131 212[21]
                                _instance.NumberGroupSeparator = string.Empty;
                            }

                    return _instance;
                }
            }

            public static decimal GetDecimal(string obj)
            {
                // Spaces are removed and commas become dots. Example: "1 234,5" becomes "1234.5",
                // which parses to 1234.5. "1,234.5" becomes "1.234.5" and yields 0.
                var v = (obj ?? string.Empty).Replace(" ", "").Replace(",", ".");
                decimal dVal; 
                // The TryParse result is ignored; on failure dVal is 0, so unparsable text, null
                // or empty input all return 0.
                decimal.TryParse(v, NumberStyles.Any, Instance, out dVal);
                return dVal;
            }
        }
        
        public static long GetLong(XmlNode node, string nodeName)
        {
            string str = GetString(node, nodeName);
            return GetLong(str);
        }

        public static long GetLong(DataRow row, int ind)
        {
            if (row == null)
                return 0;
            // An index outside the column range returns 0 instead of throwing.
            if ((ind < 0) || (ind >= row.Table.Columns.Count))
                return 0;
            return GetLong(row[ind]);
        }

        public static long GetLong(DataSet ds, int tableIndex, int rowIndex, int colIndex)
        {
            DataTable table = ds.Tables[tableIndex];
            return GetLong(table.Rows[rowIndex], colIndex);
        }

        public static long GetLong(DataRow row, string columnName)
        {
            if (row == null)
                return 0;
            if (string.IsNullOrEmpty(columnName))
                return 0;
            DataColumn col = row.Table.Columns[columnName];
            if (col == null)
                return 0;
            // The value is read by ordinal after the name lookup has already proved the column
            // exists.
            return GetLong(row[col.Ordinal]);
        }

        public static long GetInt(DataRow row, string columnName)
        {
            if (row == null)
                return 0;
            if (string.IsNullOrEmpty(columnName))
                return 0;
            DataColumn col = row.Table.Columns[columnName];
            if (col == null)
                return 0;
            return GetInt(row[col.Ordinal]);
        }

        public static long GetInt(DataRow row, int index)
        {
            if (row == null)
                return 0;
            var col = row.Table.Columns[index];
            if (col == null)
                return 0;
            return GetInt(row[index]);
        }

        public static long GetLong(object obj)
        {
            if (obj == null || obj == DBNull.Value)
                return 0;
            // Exact type checks, not "is", select the branch. Decimal and double values are
            // truncated toward zero, so 2.9 becomes 2.
            if (obj.GetType() == typeof(long))
                return (long) obj;
            if (obj.GetType() == typeof(int))
                return (int)obj;
            if (obj.GetType() == typeof(decimal))
            {
                decimal d = (decimal)obj;
                return (long)d;
            }
            if (obj.GetType() == typeof(double))
            {
                double d = (double)obj;
                return (long)d;
            }
            
            long longVal;
            // Text is trimmed and commas become dots before an integer-only parse. "42 " gives 42,
            // while "3,5" becomes "3.5", fails and gives 0.
            string val = NormalizeNumber(obj);
            Int64.TryParse(val, out longVal);
            return longVal;
        }

        public static string NormalizeNumber(object obj)
        {
            if (obj == null || obj == DBNull.Value)
                return null;
            // Only commas are replaced, so NormalizeNumber prepares text for the "." decimal
            // convention.
            string val = obj.ToString().Trim();
            val = val.Replace(",", ".");
            return val;
        }

        public static int GetInt(object obj)
        {
            if (obj == null || obj == DBNull.Value)
                return 0;
            // There is no long branch, so a boxed long is parsed from its text. For example, 5L
            // becomes "5" and then 5, and values beyond the int range fail and give 0.
            if (obj.GetType() == typeof(int))
                return (int)obj;
            if (obj.GetType() == typeof(decimal))
            {
                decimal d = (decimal)obj;
                return (int)d;
            }
            if (obj.GetType() == typeof(double))
            {
                double d = (double)obj;
                return (int)d;
            }
            int intVal;
            string val = NormalizeNumber(obj);
            int.TryParse(val, out intVal);
            return intVal;
        }

        /// <summary>
        /// Получить целочисленное значение из строки
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static int GetInt(string val)
        {
            int int_id = 0;
            // Null, empty or non-numeric text leaves int_id at 0.
            int.TryParse(val, out int_id);
            return int_id;
        }

        /// <summary>
        /// получить int2 значение из строки
        /// </summary>
        /// <param name="node"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static short GetShort(XmlNode node, string nodeName)
        {
            string val = GetString(node, nodeName);
            return GetShort(val);
        }

        /// <summary>
        /// получить int2 значение из строки
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static short GetShort(string val)
        {
            short int_id = 0;
            // Values outside the short range, such as "40000", fail to parse and return 0.
            short.TryParse(val, out int_id);
            return int_id;
        }

        /// <summary>
        /// получить целочисленное значение из строки
        /// </summary>
        /// <param name="node"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static int GetInt(XmlNode node, string nodeName)
        {
            return GetInt(GetString(node, nodeName));
        }

        /// <summary>
        /// Возвращает целочисленное значение поля у записи SqlDataReader
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static int GetInt(SqlDataReader reader, int index)
        {
            // DBNull gives 0. Otherwise GetInt32 requires the column to actually hold an int.
            if (reader.IsDBNull(index))
                return 0;
            return reader.GetInt32(index);
        }

        /// <summary>
        /// Возвращает IP адрес, разобранный из строки
        /// </summary>
        /// <param name="ipStr"></param>
        /// <returns></returns>
        public static IPAddress GetIPAddress(string ipStr)
        {
            IPAddress ipAddr = null;
            // Text that is not a valid IPv4 or IPv6 address leaves ipAddr null.
            IPAddress.TryParse(ipStr, out ipAddr);
            return ipAddr;
        }

        /// <summary>
        /// Возвращает IP адрес, разобранный из значения узла
        /// </summary>
        /// <param name="node"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static IPAddress GetIPAddress(XmlNode node, string nodeName)
        {
            return GetIPAddress(GetString(node, nodeName));
        }

        public static Guid GetGuid(DataRow row, string columnName)
        {
            if (row == null)
                return Guid.Empty;
            if (string.IsNullOrEmpty(columnName))
                return Guid.Empty;
            DataColumn col = row.Table.Columns[columnName];
            if (col == null)
                return Guid.Empty;
            // Only columns typed as Guid are read, so a string column holding Guid text gives
            // Guid.Empty here. GetGuid(object) parses text instead.
            if (col.DataType != typeof(Guid))
                return Guid.Empty;
            if (row.IsNull(col.Ordinal))
                return Guid.Empty;
            return (Guid)row[col.Ordinal];
        }

        public static object GetObject(DataRow row, int columnIndex)
        {
            if (row == null)
                return 0;
            var col = row.Table.Columns[columnIndex];
            if (col == null)
                return null;
            object value = row[columnIndex];
            return value;
        }

        /// <summary>
        /// Отказ от системы типов, для получения значения
        /// </summary>
        /// <param name="row"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public static object GetObject(DataRow row, string columnName)
        {
            if (row == null)
                return null;
            var col = row.Table.Columns[columnName];
            if (col == null)
                return null;
            // The raw value is returned untyped, including DBNull.Value for an empty field.
            object value = row[columnName];
            return value;
        }

        /// <summary>
        /// Возвращает дату из поля xml документа по xpath шаблону
        /// </summary>
        /// <param name="node">Узел xml документа</param>
        /// <param name="xpath">xpath шаблон</param>
        /// <returns></returns>
        public static DateTime GetDate(XmlNode node, string xpath)
        {
            string val = GetString(node, xpath);
            DateTime date = GetDate((object)val);
            return date;
        }

        public static DateTime GetDate(DataRow row, string columnName)
        {
            if (row == null)
                return DateTime.MinValue;
            if (string.IsNullOrEmpty(columnName))
                return DateTime.MinValue;
            DataColumn col = row.Table.Columns[columnName];
            if (col == null)
                return DateTime.MinValue;

            object obj = row[columnName];
            // A DBNull field fails the DateTime type test and goes to GetDate(object). Its text is
            // empty, so the parse fails and DateTime.MinValue is returned.
            if (obj.GetType() == typeof(DateTime) && obj != DBNull.Value)
                return (DateTime)obj;
            return GetDate(obj);
        }

        public static DateTime GetDate(object date)
        {
            if (date == null)
                return DateTime.MinValue;
            if (date is DateTime)
                return Convert.ToDateTime(date);
            DateTime dtDate;
            // Parsing follows the current culture. Text that does not parse leaves dtDate at
            // DateTime.MinValue.
            DateTime.TryParse(date.ToString(), out dtDate);
            return dtDate;
        }

        /// <summary>
        /// Преобразует дату к корректному состоянию если она не входит в интервал (01/01/1753 - 31/12/9999)
        /// иначе ошибка преобразования в SQLSERVER
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static DateTime GetSqlDate(DateTime value)
        {
            // The ru-RU format is cloned so the short date pattern can be set to yyyy-MM-dd
            // without changing the shared culture object.
            DateTimeFormatInfo clonedDateTimeFormatInfo = ((CultureInfo)CultureInfo.GetCultureInfo("ru-RU").Clone()).DateTimeFormat;
            clonedDateTimeFormatInfo.ShortDatePattern = "yyyy-MM-dd";
            // Only the date part is compared with the 1753 limit. Earlier values are replaced by
            // DateTime.MinValue.
            if (value.Date >= DateTime.Parse("1753-01-01", clonedDateTimeFormatInfo))
                return value;
            return DateTime.MinValue;
        }
        /// <summary>
        /// Возвращает целочисленное значение из результата выполнения запросов типа scalar
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static long GetScalar(DataSet ds)
        {
            // A missing DataSet, no tables or no rows all give 0. Otherwise the first cell of the
            // first table is read as a long.
            if (ds == null || ds.Tables.Count == 0)
                return 0;
            DataTable tbl = ds.Tables[0];
            if (tbl.Rows.Count == 0)
                return 0;
            long res = GetLong(tbl.Rows[0], 0);
            return res;
        }

        public static Guid GetGuid(object obj)
        {
            if (obj == null || obj == DBNull.Value)
                return Guid.Empty;
            if (obj is Guid)
                return (Guid)obj;
            Guid result = Guid.Empty;
            try
            {
                // The Guid constructor accepts the standard text forms. Malformed text throws and
                // is caught, giving Guid.Empty.
                result = new Guid(obj.ToString());
            }
            catch
            {
                return Guid.Empty;
            }
            return result;
        }

        public static Guid GetGuid(XmlNode node, string nodeName)
        {
            string str = GetString(node, nodeName);
            Guid guid = GetGuid(str);
            return guid;
        }

        /// <summary>
        /// Убираем лишние пробелы убирая необходимость добавлять trim(colName) в запросе
        /// при проверке дубликатов в таблице
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Normalize(string str)
        {
            // Unlike the getters above, null becomes an empty string here, so the result can be
            // compared without null checks.
            if (str == null)
                return "";

            str = str.Trim();
            return str;
        }

        /// <summary>
        /// Получить строку, подписанную с помощью RSA ключа
        /// </summary>
        /// <returns></returns>
        public static string SignData(string privateKey, string data)
        {
            CspParameters csp = new CspParameters();
            // UseMachineKeyStore keeps the key container in the machine store rather than the user
            // profile.
            csp.Flags = CspProviderFlags.UseMachineKeyStore;
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(csp))
            {
                rsa.FromXmlString(privateKey);
                SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
                byte[] dataBytes = System.Text.Encoding.Unicode.GetBytes(data);
                // The UTF-16LE bytes of data are hashed with SHA-1 and signed with the imported
                // private key. The signature is returned as Base64.
                byte[] signature = rsa.SignData(dataBytes, sha1);
                data = Convert.ToBase64String(signature);
                return data;
            }
        }

        public static bool VerifyData(string publicKey, string data, string signature)
        {
            if (signature == null)
                return false;
            // The 1024 given to the constructor is replaced by whatever key FromXmlString imports.
            // A null signature returns false, but invalid Base64 throws FormatException.
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024))
            {
                rsa.FromXmlString(publicKey);
                SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
                byte[] dataBytes = System.Text.Encoding.Unicode.GetBytes(data);
                byte[] signatureBytes = Convert.FromBase64String(signature);
                bool result = rsa.VerifyData(dataBytes, sha1, signatureBytes);
                return result;
            }
        }

        /// <summary>
        /// приводит ключ для поиска словаря к нижнему регистру
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string Key(string key)
        {
            if (String.IsNullOrEmpty(key))
                return "";
            // Example: " Foo " becomes "foo". Null and empty keys both become "", so they share
            // one dictionary slot.
            return key.Trim().ToLower();
        }

        public static string DateRu(DateTime date)
        {
            if (date == DateTime.MinValue)
                return "";
            // DateTime.MinValue gives an empty string. Other dates are shown to the minute.
            return date.ToString("yyyy-MM-dd HH:mm");
        }

		/// <summary>
		/// проверка площадки на детский или взрослый режим 
		/// и перевод в соответствующий тип CHAR.
		/// В метаданных такое поле всегда inter справочником vw_IS_ADULT.
		/// </summary>
		/// <param name="root"></param>
		/// <param name="node"></param>
		/// <param name="def"></param>
		/// <returns></returns>
		public static char GetChar(XmlNode root, string node, char def)
		{
			string val = GetString(root, node);
			if (val == null)
				return def;
			int n;
			// A numeric string is taken as a character code, so "49" gives '1'. Non-numeric text
			// gives '\0', while a missing node gives def.
			if (int.TryParse(val, out n))
				return (char)n;
			return '\0';
		}

        /// <summary>
        /// Метод отображающий значение перечисления в его описании
        /// </summary>
        /// <param name="value">Объект перечисления</param>
        /// <returns>Строку описания</returns>
        public static string GetEnumDescription(Enum value)
        {
            // Looks up the enum member's field by name and returns the text of its
            // DescriptionAttribute. Without that attribute, the member name itself is returned.
            var info = value.GetType().GetField(value.ToString());
            var attributes = (System.ComponentModel.DescriptionAttribute[])info.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            if (attributes.Length > 0)
                return attributes[0].Description;
            return value.ToString();
        }

		/// <summary>
		/// Обрезает строку до указанной длины, сохраняя целостность последнего слова, если это указано,
		/// и добавляет многоточие в конце строки.
		/// </summary>
		/// <param name="text">Строка для обрезки.</param>
		/// <param name="length">Требуемая длина.</param>
		/// <param name="keepFullWordAtEnd">Укажите true, чтобы обеспечить целостность последнего слова, и false, чтобы позволить последнему слову быть обрезанным.</param>
		/// <param name="ellipsis">Символы, добавляемые к обрезанной строке в качестве заполнителя для указания обрезки. ... по умолчанию.</param>
		/// <returns>Возвращает обрезанную строку.</returns>
		public static string Ellipsis(string text, int length, bool keepFullWordAtEnd, string ellipsis = "...")
		{
			if (String.IsNullOrEmpty(text))
				return string.Empty;
			// Text shorter than length is returned unchanged. Text of exactly length characters
			// still gets the ellipsis appended.
			if (text.Length < length)
				return text;

			text = text.Substring(0, length);
			if (keepFullWordAtEnd)
			{
				// Cuts back to the last space within the kept part. Example: "hello big world"
				// with length 10 gives "hello big " and then "hello big".
				int lastSpace = text.LastIndexOf(' ');
				if (lastSpace >= 0)
					text = text.Substring(0, lastSpace);
			}
			// The ellipsis is added after truncation, so the result can be longer than length by
			// the ellipsis length, for example 12 characters for "hello big...".
			return text + ellipsis;
		}
    }
}
