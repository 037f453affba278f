/*
 * Saves a batch of T by turning each item's public instance properties into XML elements and
 * sending the batch as one @X parameter to a stored procedure whose name comes from T. Procedure
 * builds that name and ToXml builds the document. Save calls ToXml first and goes to the database
 * only when at least one ROW was produced. Without a connection it goes through Kz.DB; with one it
 * runs its own SqlCommand on the caller's connection.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Xml;
using ralraRex.Kiz.AppConfig;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Сохранение объектов по набору сведений <typeparamref name="T"/> (интерфейсу): значения свойств
    /// интерфейса передаются в XML &lt;XML&gt;&lt;ROW&gt;&lt;СВОЙСТВО&gt;...&lt;/ROW&gt;&lt;/XML&gt; параметром @X
    /// процедуре USP_KIZ_{имя интерфейса без I}_SAVE (для IACCEPT_DOCUMENT - USP_KIZ_ACCEPT_DOCUMENT_SAVE).
    /// </summary>
    public static class SqlSave<T>
    {
        /// <summary>Имя процедуры сохранения.</summary>
        public static string Procedure
        {
            get
            {
                var name = typeof(T).Name;
                if (typeof(T).IsInterface && name.Length > 1 && name[0] == 'I')
                    name = name.Substring(1);
                return "USP_KIZ_" + name + "_SAVE";
            }
        }

        /// <summary>XML сохраняемых сведений.</summary>
        public static XmlDocument ToXml(IEnumerable<T> items)
        {
            var document = new XmlDocument();
            var root = Kz.Xml.AddNode(document, "XML");
            // For an interface T this returns only the properties declared on T itself, not those
            // of interfaces it inherits, so only those become elements.
            var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var item in items ?? new T[0])
            {
                if (item == null)
                    continue;

                var row = Kz.Xml.AddNode(root, "ROW");
                foreach (var property in properties)
                {
                    // A null value is left out, so the procedure sees a missing element rather
                    // than an empty one. Guid and int properties are never null and are always
                    // written, including Guid.Empty and 0.
                    var value = property.GetValue(item, null);
                    if (value != null)
                        Kz.Xml.AddNode(row, property.Name, value);
                }
            }
            return document;
        }

        /// <summary>
        /// Сохранить сведения; без соединения используется строка подключения <see cref="ConnectionString"/>.
        /// Пустой набор не сохраняется.
        /// </summary>
        public static void Save(IEnumerable<T> items, SqlConnection connection = null)
        {
            var xml = ToXml(items);
            // Null or empty items, or only null items, leave the root without ROW children, so no
            // call is made. An item whose properties are all null still gives an empty ROW and is
            // sent.
            if (!xml.DocumentElement.HasChildNodes)
                return;

            if (connection == null)
            {
                Kz.DB.SP(Procedure).Param("@X", xml).ExecuteNonQuery();
                return;
            }

            // The connection is closed in finally only when this method opened it, so a connection
            // the caller already had open stays open.
            var opened = connection.State != ConnectionState.Open;
            if (opened)
                connection.Open();
            try
            {
                using (var command = new SqlCommand(Procedure, connection) { CommandType = CommandType.StoredProcedure, CommandTimeout = MSSQLCommand.TimeoutSeconds })
                {
                    command.Parameters.Add("@X", SqlDbType.Xml).Value = xml.OuterXml;
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                if (opened)
                    connection.Close();
            }
        }
    }
}
