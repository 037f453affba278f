/*
 * Static helpers for ADO.NET data access. They add typed SqlCommand parameters, format numbers,
 * dates and booleans as text, write and read XML elements, and pull typed values out of DataRow
 * and IDataRecord. They also set DataRow columns after a type check. All parameter helpers run
 * through a chain of private AddParameter overloads, and GetValue maps null, DateTime.MaxValue and
 * non-positive ints to DBNull. The XML writers and row readers share one en-US culture so decimals
 * use a dot both ways. Many readers turn a missing column, a null or a parse failure into a
 * default such as 0, an empty string or a MinValue, so a stored default cannot be told from an
 * absent value.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Xml;
using System.Data.OleDb;
using System.Runtime.InteropServices;
using System.Globalization;

namespace ralraRex.Common
{
    public class DalcUtils
    {
        #region Адская вермишель конструкторов параметров

        #region private routines

        /// <summary>
        /// Builds on the valued overload and then sets Size, which matters for variable-length
        /// types such as nvarchar.
        /// </summary>
        private static SqlParameter AddParameter(SqlCommand cmd, string parName, System.Data.ParameterDirection parameterDirection, SqlDbType type, int size, object val)
        {
            SqlParameter par = AddParameter(cmd, parName, parameterDirection, type, val);
            par.Size = size;
            return par;
        }

        /// <summary>
        /// The value always passes through GetValue, so sentinel values reach SQL Server as DBNull
        /// rather than as data.
        /// </summary>
        private static SqlParameter AddParameter(SqlCommand cmd, string parName, System.Data.ParameterDirection parameterDirection, SqlDbType type, object val)
        {
            SqlParameter par = AddParameter(cmd, parName, parameterDirection, type);
            par.Value = GetValue(val);
            return par;
        }

        /// <summary>
        /// Base of the chain: the parameter is created by the command itself and added to
        /// cmd.Parameters before it is returned, so every overload hands back a parameter that is
        /// already attached; Value is left unset here.
        /// </summary>
        private static SqlParameter AddParameter(SqlCommand cmd, string parName, System.Data.ParameterDirection parameterDirection, SqlDbType type)
        {
            SqlParameter par = cmd.CreateParameter();
            par.Direction = parameterDirection;
            par.ParameterName = parName;
            par.SqlDbType = type;
            cmd.Parameters.Add(par);
            return par;
        }

        /// <summary>
        /// Translates sentinel values before they are sent; note that a DateTime other than
        /// MaxValue leaves here as its yyyy-MM-ddTHH:mm:ss string from SqlDate, not as a DateTime.
        /// </summary>
        private static object GetValue(object val)
        {
            if (val == null)
                return DBNull.Value;

            // DateTime.MaxValue turns into null through SqlDate, and the parameter then goes out
            // as DBNull.
            if (val is DateTime)
                return (object)SqlDate((DateTime)val) ?? DBNull.Value;

            // Any int that is zero or negative counts as no value: an id of 0 or -1 goes out as
            // DBNull while 5 passes through; long, short and decimal values are not checked.
            if (val is int)
                return ((int)val > 0) ? val : DBNull.Value;

            return val;
        }

        #endregion

        #region public methods

        /// <summary> 
        /// Функция, добавляющая входной параметр в пришедшюю SqlCommand 
        /// </summary> 
        /// <param name="cmd">SqlCommand</param> 
        /// <param name="parName">имя параметра</param> 
        /// <param name="type">тип SqlDbType</param> 
        /// <param name="val">значение</param> 
        public static void AddParameterIn(SqlCommand cmd, string parName, SqlDbType type, object val)
        {
            AddParameter(cmd, parName, System.Data.ParameterDirection.Input, type, val);
        }

        /// <summary>
        /// Функция, добавляющая входной параметр в пришедшюю SqlCommand 
        /// </summary>
        /// <param name="cmd">SqlCommand</param>
        /// <param name="parName">имя параметра</param>
        /// <param name="type">тип SqlDbType</param>
        /// <param name="val">значени</param>
        /// <param name="nullVal">значение заменяемое на NULL</param> 
        public static void AddParameterIn(SqlCommand cmd, string parName, SqlDbType type, object val, object nullVal)
        {
            // Values are compared with object.Equals, so two separately boxed equal numbers
            // match as well as null or the very same instance.
            if (object.Equals(val, nullVal)) val = DBNull.Value;
            // DBNull passes through GetValue unchanged, since it is neither null, a DateTime nor
            // an int.
            AddParameterIn(cmd, parName, type, val);
        }

        /// <summary> 
        /// Функция, добавляющая входной-выходной параметр в пришедшюю SqlCommand 
        /// </summary> 
        /// <param name="cmd">SqlCommand</param> 
        /// <param name="parName">имя параметра</param> 
        /// <param name="type">тип SqlDbType</param> 
        /// <param name="size">Размер. Бывает важно для типа nvarChar</param>
        /// <param name="val">значение</param> 
        public static SqlParameter AddParameterIO(SqlCommand cmd, string parName, SqlDbType type, int size, object val)
        {
            // Returned so the caller can read the value the procedure writes back after the
            // command runs.
            return AddParameter(cmd, parName, System.Data.ParameterDirection.InputOutput, type, size, val);
        }

        /// <summary> 
        /// Функция, добавляющая выходной параметр в пришедшюю SqlCommand 
        /// </summary> 
        /// <param name="cmd">SqlCommand</param> 
        /// <param name="parName">имя параметра</param> 
        /// <param name="type">тип SqlDbType</param>
        /// <param name="size">Размер. Бывает важно для типа nvarChar</param> 
        public static void AddParameterOut(SqlCommand cmd, string parName, SqlDbType type, int size)
        {
            // Output parameters carry no value, so this uses the valueless overload directly and
            // only adds Size.
            SqlParameter par = AddParameter(cmd, parName, System.Data.ParameterDirection.Output, type);
            par.Size = size;
        }

        /// <summary> 
        /// Функция, добавляющая параметр возвращаемого значения в пришедшюю SqlCommand 
        /// </summary> 
        /// <param name="cmd">SqlCommand</param> 
        /// <param name="parName">имя параметра</param> 
        public static void AddParameterRet(SqlCommand cmd, string parName)
        {
            AddParameter(cmd, "@Return", System.Data.ParameterDirection.ReturnValue, SqlDbType.Int);
        }

        #endregion

        #endregion


        #region Конструкторы SQL-строк

        /// <summary>
        /// Shared by SqlNum, the decimal XML reader and the DataRow getters so numbers are written
        /// and parsed with a dot separator whatever the thread culture is.
        /// </summary>
        private static CultureInfo provider_en = new CultureInfo("en-us");

        /// <summary>
        /// The general format with en-US gives no group separators, e.g. 1234.5m becomes "1234.5".
        /// </summary>
        public static string SqlNum(decimal num)
        {
            return num.ToString(provider_en);
        }

        /// <summary>
        /// DateTime.MaxValue is the no-date marker and yields null; any other value becomes 24-hour
        /// text with no fractional seconds and no offset, so sub-second precision is lost.
        /// </summary>
        public static string SqlDate(DateTime date)
        {
            if (date == DateTime.MaxValue) return null;
            return date.ToString("yyyy-MM-ddTHH:mm:ss");
        }

        /// <summary>
        /// Gives "True" or "False", the same text bool.Parse accepts back.
        /// </summary>
        public static string SqlBoolean(bool value)
        {
            return value.ToString();
        }

        #endregion

        #region Конструкторы XML-строк

        /// <summary>
        /// An empty element, to be filled by the caller (a header, a list of rows).
        /// </summary>
        public static XmlNode AddNode(XmlDocument doc, XmlNode root, string nodeName)
        {
            XmlNode newnode = doc.CreateNode(XmlNodeType.Element, nodeName, null);
            root.AppendChild(newnode);
            return newnode;
        }

        public static XmlNode AddNode(XmlDocument doc, XmlNode root,
            string nodeName, long nodeValue)
        {
            XmlNode newnode = doc.CreateNode(XmlNodeType.Element, nodeName, null);

            newnode.InnerText = nodeValue.ToString();

            // long.MinValue is the no-value marker: the element is still created, filled and
            // returned but is not attached to root, so it never appears in the document.
            if (nodeValue != long.MinValue)
                root.AppendChild(newnode);

            return newnode;
        }

        public static XmlNode AddNode(XmlDocument doc, XmlNode root,
            string nodeName, decimal nodeValue)
        {
            // Unlike the long and DateTime overloads, the decimal marker is not omitted:
            // decimal.MaxValue is written as 0.
            if (nodeValue == decimal.MaxValue) nodeValue = 0;
            XmlNode newnode = doc.CreateNode(XmlNodeType.Element, nodeName, null);

            newnode.InnerText = SqlNum(nodeValue);
            root.AppendChild(newnode);

            return newnode;
        }

        public static XmlNode AddNode(XmlDocument doc, XmlNode root,
            string nodeName, string nodeValue)
        {
            XmlNode newnode = doc.CreateNode(XmlNodeType.Element, nodeName, null);

            // InnerText stores the value as text, so characters such as < or & are escaped when
            // the document is written rather than parsed as markup.
            newnode.InnerText = nodeValue;
            root.AppendChild(newnode);

            return newnode;
        }

        public static XmlNode AddNode(XmlDocument doc, XmlNode root,
            string nodeName, bool nodeValue)
        {
            XmlNode newnode = doc.CreateNode(XmlNodeType.Element, nodeName, null);

            newnode.InnerText = SqlBoolean(nodeValue);
            root.AppendChild(newnode);

            return newnode;
        }

        public static XmlNode AddNode(XmlDocument doc, XmlNode root,
            string nodeName, DateTime nodeValue)
        {
            // Here MinValue, not MaxValue, means no value: nothing is created and null is
            // returned, so callers must not assume a node comes back.
            if (nodeValue == DateTime.MinValue)
            {
                return null;
            }

            XmlNode newnode = doc.CreateNode(XmlNodeType.Element, nodeName, null);

            newnode.InnerText = SqlDate(nodeValue);
            root.AppendChild(newnode);

            return newnode;
        }

        public static XmlNode AddNode(XmlDocument doc, XmlNode root,
            string nodeName, Guid nodeValue)
        {
            // An empty Guid is skipped and null returned; any other Guid is written in the default
            // hyphenated form.
            if (nodeValue == Guid.Empty)
            {
                return null;
            }

            XmlNode newnode = doc.CreateNode(XmlNodeType.Element, nodeName, null);

            newnode.InnerText = nodeValue.ToString();
            root.AppendChild(newnode);

            return newnode;
        }

        public static void GetNode(XmlDocument doc, string nodeName,
            ref long property)
        {
            // The property is reset first, so a missing element, blank text or unparsable text all
            // leave 0; only the first element with that tag, at any depth in the document, is
            // read.
            property = 0;
            XmlNodeList nodeList = doc.GetElementsByTagName(nodeName);
            if (nodeList == null || nodeList.Count == 0) return;
            XmlNode node = nodeList[0];
            if (node == null || node.InnerText.Trim() == string.Empty) return;

            try
            {
                long value = long.Parse(node.InnerText);
                property = value;
            }
            catch
            {
            }
        }

        public static void GetNode(XmlDocument doc, string nodeName,
            ref int property)
        {
            property = 0;
            XmlNodeList nodeList = doc.GetElementsByTagName(nodeName);
            if (nodeList == null || nodeList.Count == 0) return;
            XmlNode node = nodeList[0];
            if (node == null || node.InnerText.Trim() == string.Empty) return;

            try
            {
                // Parsed with the current culture; overflow such as 3000000000 throws inside the
                // try and leaves the property at 0.
                int value = int.Parse(node.InnerText);
                property = value;
            }
            catch
            {
            }
        }

        public static void GetNode(XmlDocument doc, string nodeName,
            ref short property)
        {
            property = 0;
            XmlNodeList nodeList = doc.GetElementsByTagName(nodeName);
            if (nodeList == null || nodeList.Count == 0) return;
            XmlNode node = nodeList[0];
            if (node == null || node.InnerText.Trim() == string.Empty) return;

            try
            {
                // Same pattern as the int reader; e.g. 40000 does not fit a short and leaves 0.
                short value = short.Parse(node.InnerText);
                property = value;
            }
            catch
            {
            }
        }

        public static void GetNode(XmlDocument doc, string nodeName,
            ref decimal property)
        {
            property = 0;
            XmlNodeList nodeList = doc.GetElementsByTagName(nodeName);
            if (nodeList == null || nodeList.Count == 0) return;
            XmlNode node = nodeList[0];
            if (node == null || node.InnerText.Trim() == string.Empty) return;

            try
            {
                // This uses the en-US culture, matching the dot that AddNode writes for decimals,
                // whatever the machine's regional settings are.
                decimal value = decimal.Parse(node.InnerText, provider_en);
                property = value;
            }
            catch
            {
            }
        }

        public static void GetNode(XmlDocument doc, string nodeName,
            ref string property)
        {
            // Whitespace-only text counts as absent and gives an empty string; otherwise the text
            // is returned untrimmed.
            property = string.Empty;
            XmlNodeList nodeList = doc.GetElementsByTagName(nodeName);
            if (nodeList == null || nodeList.Count == 0) return;
            XmlNode node = nodeList[0];
            if (node == null || node.InnerText.Trim() == string.Empty) return;
            property = node.InnerText;
        }
        public static void GetNode(XmlDocument doc, string nodeName,
            ref DateTime property)
        {
            // The default here is the current time rather than MinValue, so a missing or
            // unparsable element reads as now; parsing uses the current thread culture.
            property = DateTime.Now;
            XmlNodeList nodeList = doc.GetElementsByTagName(nodeName);
            if (nodeList == null || nodeList.Count == 0) return;
            XmlNode node = nodeList[0];
            if (node == null || node.InnerText.Trim() == string.Empty) return;

            try
            {
                property = DateTime.Parse(node.InnerText);
            }
            catch
            {
            }
        }

        #endregion

        #region Конструкторы c записью в ROW

        /// <summary>
        /// A column absent from the table or a DBNull value gives 0. A short is returned as is; any
        /// other type goes through its text and decimal.Parse, and the cast truncates, so 12.7
        /// becomes 12. Text that does not parse throws FormatException, and values beyond the short
        /// range throw OverflowException.
        /// </summary>
        public static short GetShort(DataRow row, string columnName)
        {
            DataColumn column = row.Table.Columns[columnName];
            if (column == null)
                return 0;

            Object val = row[columnName];
            if (val == null || val == System.DBNull.Value)
                return 0;

            if (val is short)
                return (short)val;

            decimal num = decimal.Parse(val.ToString(), provider_en);
            return (short)num;
        }

        /// <summary>
        /// Only int and decimal are converted, with decimal truncated (3.9 gives 3); any other
        /// type, such as a long or short column, returns 0 instead of throwing, unlike the
        /// neighbouring getters.
        /// </summary>
        public static int GetInt(DataRow row, string columnName)
        {
            DataColumn column = row.Table.Columns[columnName];
            if (column == null)
                return 0;

            Object val = row[columnName];
            if (val == null || val == System.DBNull.Value)
                return 0;

            if (val.GetType() == typeof(int))
                return (int)val;

            if (val.GetType() == typeof(decimal))
                return (int)(decimal)val;

            return 0;
        }

        /// <summary>
        /// A double is returned directly; other numeric types go through their text and decimal,
        /// e.g. a float 1.5 gives 1.5.
        /// </summary>
        public static double GetDouble(DataRow row, string columnName)
        {
            DataColumn column = row.Table.Columns[columnName];
            if (column == null)
                return 0;

            Object val = row[columnName];
            if (val == null || val == System.DBNull.Value)
                return 0;

            if (val.GetType() == typeof(double))
                return (double)val;

            decimal num = decimal.Parse(val.ToString(), provider_en);
            return (double)num;
        }

        /// <summary>
        /// Same route as GetShort but with a long target; decimal 7.9 becomes 7 by truncation.
        /// </summary>
        public static long GetLong(DataRow row, string columnName)
        {
            DataColumn column = row.Table.Columns[columnName];
            if (column == null)
                return 0;

            Object val = row[columnName];
            if (val == null || val == System.DBNull.Value)
                return 0;

            if (val.GetType() == typeof(long))
                return (long)val;

            decimal num = decimal.Parse(val.ToString(), provider_en);
            return (long)num;
        }

        /// <summary>
        /// A decimal is returned as is; anything else is reparsed from its text with the en-US
        /// culture.
        /// </summary>
        public static decimal GetDecimal(DataRow row, string columnName)
        {
            DataColumn column = row.Table.Columns[columnName];
            if (column == null)
                return 0;

            Object val = row[columnName];
            if (val == null || val == System.DBNull.Value)
                return 0;

            if (val.GetType() == typeof(decimal))
                return (decimal)val;

            decimal num = decimal.Parse(val.ToString(), provider_en);
            return num;
        }

        /// <summary>
        /// Missing column or DBNull gives an empty string; other values use their own ToString,
        /// which for numbers and dates follows the current culture.
        /// </summary>
        public static string GetString(DataRow row, string columnName)
        {
            DataColumn column = row.Table.Columns[columnName];
            if (column == null)
                return "";

            Object val = row[columnName];
            if (val == null || val == System.DBNull.Value)
                return "";

            return val.ToString();
        }

        public static DateTime GetDateTime(DataRow row, string columnName)
        {
            DataColumn column = row.Table.Columns[columnName];
            if (column == null)
                return DateTime.MinValue;

            Object val = row[columnName];
            if (val == null || val == System.DBNull.Value)
                return DateTime.MinValue;

            // The value is cast directly, so a column of any other type throws
            // InvalidCastException; the same holds for GetBool and GetGuid below.
            return (DateTime)val;
        }

        public static bool GetBool(DataRow row, string columnName)
        {
            DataColumn column = row.Table.Columns[columnName];
            if (column == null)
                return false;

            Object val = row[columnName];
            if (val == null || val == System.DBNull.Value)
                return false;

            return (bool)val;
        }

        public static Guid GetGuid(DataRow row, string columnName)
        {
            DataColumn column = row.Table.Columns[columnName];
            if (column == null)
                return Guid.Empty;

            Object val = row[columnName];
            if (val == null || val == System.DBNull.Value)
                return Guid.Empty;

            return (Guid)val;
        }

        /// <summary>
        /// Writes only when the column type is exactly string; a missing column or a type mismatch
        /// is logged through Logger and leaves the row unchanged.
        /// </summary>
        public static void SetValue(DataRow row, string columnName, string value)
        {
            DataColumn column = row.Table.Columns[columnName];
            if (column == null)
            {
                Logger.Warning(string.Format("Не найдена колонка [{0}]", columnName));
                return;
            }

            if (column.DataType == typeof(string))
                row[columnName] = value;
            else
                Logger.Warning(string.Format("У колонки [{0}] тип [{1}] := STRING", columnName, column.DataType.Name));
        }

        public static void SetValue(DataRow row, string columnName, long value)
        {
            DataColumn column = row.Table.Columns[columnName];
            if (column == null)
            {
                Logger.Warning(string.Format("Не найдена колонка [{0}]", columnName));
                return;
            }
            // An int column is accepted too; the DataRow converts the long to the column's type
            // when it is stored.
            if (column.DataType == typeof(long) || column.DataType == typeof(int))
                row[columnName] = value;
            else
                Logger.Warning(string.Format("У колонки [{0}] тип [{1}] := LONG", columnName, column.DataType.Name));
        }

        public static void SetValue(DataRow row, string columnName, decimal value)
        {
            DataColumn column = row.Table.Columns[columnName];
            if (column == null)
            {
                Logger.Warning(string.Format("Не найдена колонка [{0}]", columnName));
                return;
            }

            // Only an exact decimal column accepts the value; a double or int column is logged and
            // left unchanged.
            if (column.DataType == typeof(decimal))
                row[columnName] = value;
            else
                Logger.Warning(string.Format("У колонки [{0}] тип [{1}] := DECIMAL", columnName, column.DataType.Name));
        }

        #endregion

        #region Дополнительные функции

        /// <summary>
        /// Функция, возвращающая строковое представление XML-датасета
        /// </summary>
        /// <param name="ds">Дата-сет</param>
        /// <returns>Строковое представление запроса в XML</returns>
        public static string GetString(DataSet ds)
        {
            string retvalue;
            using (System.IO.MemoryStream memstream = new System.IO.MemoryStream())
            {
                byte[] header;
                // The XML declaration is written as UTF-8 bytes ahead of the DataSet's own XML in
                // the same stream.
                header = System.Text.Encoding.GetEncoding("utf-8").GetBytes("<?xml version='1.0' standalone='yes'?>");
                memstream.Write(header, 0, header.Length);
                ds.WriteXml(memstream);
                // Rewinding is required: without it the reader would start at the end of the
                // stream and return an empty string.
                memstream.Seek(0, System.IO.SeekOrigin.Begin);

                using (System.IO.StreamReader stReader = new System.IO.StreamReader(memstream))
                {
                    retvalue = stReader.ReadToEnd();
                }
            }
            return retvalue;
        }

        public static string SqlString(string str)
        {
            // Doubles each single quote so the text can sit inside a quoted SQL literal, e.g. it's
            // becomes it''s.
            return str.Replace("'", "''");
        }

        /// <summary>
        /// Builds an AND-joined equality filter: ID_FOLDER first when catalogId is non-zero, then
        /// one term per key whose value is a non-empty string, quoted through SqlString. For
        /// example, catalogId 7 and a NAME key holding a'b give ID_FOLDER = 7 and NAME = 'a''b'.
        /// Non-string values are skipped, and Hashtable order is not defined, so the order of terms
        /// may vary. No ids and no values give an empty string.
        /// </summary>
        public static string FilterExpr(long catalogId, Hashtable param)
        {
            StringBuilder filter = new StringBuilder();
            if (catalogId != 0)
                filter.Append("ID_FOLDER = " + catalogId.ToString());
            if (param != null)
                foreach (string key in param.Keys)
                {
                    string val = param[key] as string;
                    if (val == null || val == "") continue;
                    if (filter.Length != 0) filter.Append(" and ");
                    filter.Append(string.Format("{0} = '{1}'", key, SqlString(val)));
                }
            return filter.ToString();
        }

        /// <summary>
        /// Maps a type name, as given by Type.Name, to a SqlDbType; any name not listed falls
        /// through to Variant. String maps to VarChar, not NVarChar.
        /// </summary>
        public static SqlDbType GetSqlDbType(string typeName)
        {
            switch (typeName)
            {
                case "DateTime": return System.Data.SqlDbType.DateTime;
                case "Float": return System.Data.SqlDbType.Float;
                case "Int16": return System.Data.SqlDbType.SmallInt;
                case "Int32": return System.Data.SqlDbType.Int;
                case "Int64": return System.Data.SqlDbType.BigInt;
                case "String": return System.Data.SqlDbType.VarChar;
                case "Byte[]": return System.Data.SqlDbType.VarBinary;
                case "Decimal": return System.Data.SqlDbType.Decimal;
                case "Single": return System.Data.SqlDbType.Real;
                case "Byte": return System.Data.SqlDbType.TinyInt;
                case "Guid": return System.Data.SqlDbType.UniqueIdentifier;
                case "Boolean": return System.Data.SqlDbType.Bit;
            }
            return System.Data.SqlDbType.Variant;
        }

        /// <summary>
        /// Same names as GetSqlDbType but with OLE DB targets, which differ in places: Decimal maps
        /// to Currency and Float to Decimal; unknown names give Variant.
        /// </summary>
        public static OleDbType GetOleDbType(string typeName)
        {
            switch (typeName)
            {
                case "DateTime": return OleDbType.Date;
                case "Float": return OleDbType.Decimal;
                case "Int16": return OleDbType.SmallInt;
                case "Int32": return OleDbType.Integer;
                case "Int64": return OleDbType.BigInt;
                case "String": return OleDbType.VarChar;
                case "Byte[]": return OleDbType.VarBinary;
                case "Decimal": return OleDbType.Currency;
                case "Single": return OleDbType.Single;
                case "Byte": return OleDbType.TinyInt;
                case "Guid": return OleDbType.Guid;
                case "Boolean": return OleDbType.Boolean;
            }
            return OleDbType.Variant;
        }

        /// <summary>
        /// Any exception from the record's indexer, such as one for an unknown column name, becomes
        /// DBNull, so the typed readers below treat a missing column as a null value.
        /// </summary>
        public static object GetObject(IDataRecord rec, string name)
        {
            object val = null;

            try
            {
                val = rec[name];
            }
            catch
            {
                val = DBNull.Value;
            }

            return val;
        }

        public static long GetLong(IDataRecord rec, string name)
        {
            // The probe decides by exact type and the record is then indexed a second time for the
            // cast; an int column is not a long, so it returns 0, not its value.
            if ((GetObject(rec, name) is long) == false) return 0;
            return (long)rec[name];
        }

        public static bool GetBool(IDataRecord rec, string name)
        {
            if ((GetObject(rec, name) is bool) == false) return false;
            return (bool)rec[name];
        }

        public static string GetString(IDataRecord rec, string name)
        {
            object val = GetObject(rec, name);
            // A DBNull or missing column gives an empty string; other values use their ToString.
            if ((val == null) || (val is System.DBNull)) return string.Empty;
            return rec[name].ToString();
        }

        public static short GetInt16(IDataRecord rec, string name)
        {
            // short.MinValue, not 0, is this reader's no-value marker, so a real stored 0 stays
            // distinguishable.
            if ((GetObject(rec, name) is short) == false) return short.MinValue;
            return (short)rec[name];
        }

        public static short GetInt16(DataRow rec, string name)
        {
            // There is no probe here, so an unknown column name makes the DataRow indexer throw
            // instead of returning the marker.
            if ((rec[name] is short) == false) return short.MinValue;
            return (short)rec[name];
        }
        public static int GetInt32(IDataRecord rec, string name)
        {
            // int.MinValue is the no-value marker, as is also the case in the DataRow overload
            // below.
            if ((GetObject(rec, name) is int) == false) return int.MinValue;
            return (int)rec[name];
        }

        public static int GetInt32(DataRow rec, string name)
        {
            if ((rec[name] is int) == false) return int.MinValue;
            return (int)rec[name];
        }

        public static DateTime GetDateTime(IDataRecord rec, string name)
        {
            // DateTime.MinValue is the no-value marker, the same one that the DateTime AddNode
            // overload skips.
            if ((GetObject(rec, name) is DateTime) == false) return DateTime.MinValue;
            return (DateTime)rec[name];
        }

        /// <summary>
        /// Parsed with the current culture; null, empty or unparsable text all give 0.
        /// </summary>
        public static decimal GetDecimal(string val)
        {
            try
            {
                return decimal.Parse(val);
            }
            catch
            { }
            return 0;
        }

        /// <summary>
        /// Считывание дейстительно нецелочисленного Decimal
        /// </summary>
        /// <param name="rec">Считываемая запись</param>
        /// <param name="name">Наименование считываемого столбца</param>
        public static decimal GetDecimal(IDataRecord rec, string name)
        {
            // decimal.MinValue marks a null or missing column. Any other value goes through
            // Convert.ToDecimal, so an int 5 gives 5m, and a value that cannot be converted
            // throws.
            if (GetObject(rec, name) == System.DBNull.Value) return decimal.MinValue;

            return Convert.ToDecimal(rec[name]);
        }

        /// <summary>
        /// Parsed with the current culture; null, bad text or an int overflow all give 0.
        /// </summary>
        public static int GetInt(string val)
        {
            try
            {
                return int.Parse(val);
            }
            catch
            { }
            return 0;
        }

        /// <summary>
        /// Заменяет у строки запятые на точки и обрезает 2 правых символа для форматов Decimal
        /// </summary>
        /// <param name="input">входная строка</param>
        /// <returns>результирующая строка</returns>
        public static string ChangeCommaToPointForRuble(string input)
        {
            int comma = input.IndexOf(",");
            if (comma > 0)
            {
                input = input.Substring(0, comma) + "." + input.Substring(comma + 1);
            }
            return input.Substring(0, input.Length - 2);
        }

        /// <summary>
        /// Заменяет у строки точки на запятые для корректного формата разделителя в text-полях sql.
        /// </summary>
        /// <param name="input">входная строка</param>
        /// <returns>результирующая строка</returns>
        public static string ChangePointToCommaForRuble(string input)
        {
            int point = input.IndexOf(".");
            if (point > 0)
            {
                input = input.Substring(0, point) + "," + input.Substring(point + 1);
            }
            return input.Substring(0, input.Length - 2);
        }

        #endregion

    }
}
