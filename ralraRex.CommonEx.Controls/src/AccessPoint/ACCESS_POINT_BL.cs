/*
 * Loads ACCESS_POINT rows through a SqlLoader bound to dbo.ACCESS_POINT, either by id, by
 * mnemocode or all at once. GetCurrentMailPoint finds the system option that names the mail point,
 * extracts its mnemocode with ReadOptionValue and loads that point, throwing when either step
 * finds nothing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.AccessPoint
{
    /// <summary>
    /// Точки доступа из таблицы ACCESS_POINT.
    /// </summary>
    public class ACCESS_POINT_BL
    {
        private const string TableName = "dbo.ACCESS_POINT";

        private readonly SqlLoader<ACCESS_POINT> loader;

        public ACCESS_POINT_BL()
            : this(new DataService_BL())
        {
        }

        public ACCESS_POINT_BL(string connectionString)
            : this(new DataService_BL(connectionString))
        {
        }

        /// <summary>
        /// Both public constructors end here and differ only in whether DataService_BL gets an
        /// explicit connection string.
        /// </summary>
        private ACCESS_POINT_BL(DataService_BL dataService)
        {
            loader = new SqlLoader<ACCESS_POINT>(TableName, dataService);
        }

        public List<ACCESS_POINT> List()
        {
            return loader.GetList();
        }

        public ACCESS_POINT Load(long id)
        {
            return loader.LoadById(id);
        }

        /// <summary>
        /// Точка по мнемокоду; null, если такой нет.
        /// </summary>
        public ACCESS_POINT Load(string mnemocode)
        {
            List<ACCESS_POINT> list = loader.GetList("SELECT * FROM " + TableName + " WHERE MNEMOCODE = {0}", mnemocode);
            // Only the first row is returned when several share the mnemocode.
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// Точка по мнемокоду; при throwIfNotFound отсутствие точки - исключение.
        /// </summary>
        public ACCESS_POINT Load(string mnemocode, bool throwIfNotFound)
        {
            ACCESS_POINT ap = Load(mnemocode);
            // With throwIfNotFound false this behaves like Load(string) and may return null.
            if (ap == null && throwIfNotFound)
                throw new InvalidOperationException(string.Format("Не найдена точка доступа {0}", mnemocode));
            return ap;
        }

        /// <summary>
        /// Почтовая точка, выбранная в константах (константа вида MailAccessPoint хранит мнемокод
        /// точки как &lt;XML&gt;&lt;Value&gt;код&lt;/Value&gt;&lt;/XML&gt;).
        /// </summary>
        public ACCESS_POINT GetCurrentMailPoint()
        {
            // Takes one SYS_OPTION row whose XML_DATA contains MailAccessPoint and reads its VALUE
            // column.
            object value = CustomDataService.ExecText(
                "SELECT TOP 1 VALUE FROM dbo.SYS_OPTION WHERE XML_DATA LIKE @TYPE",
                CustomDataService.CreateSqlParameter("@TYPE", System.Data.SqlDbType.VarChar, "%MailAccessPoint%")).AsScalar();
            // A result that is not a string is treated as empty and leads to the exception below.
            string mnemocode = ReadOptionValue(value as string);
            if (string.IsNullOrEmpty(mnemocode))
                throw new InvalidOperationException("В константах не выбрана точка доступа для отправки почты");
            // A mnemocode that names no row also throws, through Load with throwIfNotFound set.
            return Load(mnemocode, true);
        }

        /// <summary>
        /// Мнемокод из значения константы &lt;XML&gt;&lt;Value&gt;код&lt;/Value&gt;&lt;/XML&gt;.
        /// </summary>
        public static string ReadOptionValue(string optionValue)
        {
            if (string.IsNullOrEmpty(optionValue))
                return null;
            XmlDocument doc = new XmlDocument();
            // Text that is not well-formed XML makes LoadXml throw rather than return null.
            doc.LoadXml(optionValue);
            // The path is relative to the document, so only a root XML element with a Value child
            // matches: <XML><Value>AP1</Value></XML> gives AP1, and other shapes give null.
            XmlNode node = doc.SelectSingleNode("XML/Value");
            return node == null ? null : node.InnerText;
        }
    }
}
