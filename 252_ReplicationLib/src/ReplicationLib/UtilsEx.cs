/*
 * Static helpers for the replication library: availability checks that pass through to
 * Replication_BL, string and Guid conversions, writing a DataTable as ROW XML nodes, and an
 * optional dump of import SQL to a file. The Info variants show a message through ReplLog when a
 * check fails, while the plain variants only return the flag. The dump decision is read once from
 * a system option and cached in a static field that every later call shares. A session's dump
 * starts with a call where start is true, and later calls append to it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ralraRex.Replication;

namespace ReplicationLib
{
    public static class UtilsEx
    {
        /// <summary>
        /// Null until the first read, then "DEBUG" or "NONE" for the rest of the process.
        /// </summary>
        private static string replSessionImportDebugToFile;

        /// <summary>
        /// Forces bound controls to reread dataSource; a null source or a manager that is not a
        /// CurrencyManager is ignored.
        /// </summary>
        public static void BindingContextRefresh(Control control, object dataSource)
        {
            if (dataSource == null)
                return;

            CurrencyManager manager = control.BindingContext[dataSource] as CurrencyManager;
            if (manager != null)
                manager.Refresh();
        }

        public static bool HasReplication()
        {
            return Replication_BL.HasReplication();
        }

        public static bool ReplicationModelDictIsActive()
        {
            return Replication_BL.ReplicationModelDictIsActive();
        }

        /// <summary>
        /// Returns true silently when replication is available; otherwise shows an explanatory
        /// message and returns false.
        /// </summary>
        public static bool HasReplicationInfo()
        {
            if (Replication_BL.HasReplication())
                return true;

            ReplLog.ShowInfo("Репликация недоступна.\r\nДля получения дополнительной информации\r\nобращайтесь в сервисную службу");
            return false;
        }

        public static bool ReplicationModelDictIsActiveInfo()
        {
            if (Replication_BL.ReplicationModelDictIsActive())
                return true;

            ReplLog.ShowInfo("Репликация по модели \"справочник\" недоступна.\r\nДля получения дополнительной информации\r\nобращайтесь в сервисную службу");
            return false;
        }

        /// <summary>
        /// Builds an SQL line comment ending in CRLF, so "x" becomes "-- x\r\n"; null or empty
        /// input yields null, which string concatenation treats as empty.
        /// </summary>
        public static string AddComment(string comment)
        {
            if (string.IsNullOrEmpty(comment))
                return null;
            return string.Format("-- {0}\r\n", comment);
        }

        /// <summary>
        /// Makes a case-insensitive lookup key: null maps to the empty string, so null and ""
        /// collide, and other values are upper-cased with the current culture.
        /// </summary>
        public static string Key(this string value)
        {
            return value == null ? "" : value.ToUpper();
        }

        /// <summary>
        /// Case-insensitive comparison; two nulls are equal, while null and any non-null string are
        /// not.
        /// </summary>
        public static bool Equal(string left, string right)
        {
            return string.Compare(left, right, true) == 0;
        }

        /// <summary>
        /// A missing value gives Guid.Empty, and malformed text is logged with the XPath and the
        /// raw value before Guid.Empty is returned.
        /// </summary>
        public static Guid GetGuid(XmlNode node, string nodeName)
        {
            Guid result = Guid.Empty;
            string text = ralraRex.MetaData.Core.Utils.GetString(node, nodeName);
            if (text != null)
            {
                try
                {
                    result = new Guid(text);
                }
                catch (FormatException ex)
                {
                    ReplicationUtils.WriteLog(string.Format("{0}, XPath[{1}]={2}", ex.Message, nodeName, text), new object[0]);
                    return Guid.Empty;
                }
            }
            return result;
        }

        /// <summary>
        /// Appends one ROW element per table row under root, with one child per column named by the
        /// upper-cased column name.
        /// </summary>
        public static void AddTable(XmlNode root, DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                XmlNode rowNode = ralraRex.MetaData.Core.Utils.AddNode(root, "ROW", null);
                foreach (DataColumn column in table.Columns)
                {
                    string text;
                    object value = row[column.Ordinal];
                    // DBNull becomes null, bool becomes "1" or "0", dates go through SqlDate, and
                    // a comma separator in fractional numbers is swapped for a dot, so 12,5 under
                    // a comma culture is written as 12.5.
                    if (value == null || value == DBNull.Value)
                        text = null;
                    else if (value is bool)
                        text = (bool)value ? "1" : "0";
                    else if (value is DateTime)
                        text = ralraRex.MetaData.Core.Utils.SqlDate((DateTime)value);
                    else if (value is decimal || value is double || value is float)
                        text = value.ToString().Replace(",", ".");
                    else
                        text = value.ToString();

                    ralraRex.MetaData.Core.Utils.AddNode(rowNode, column.ColumnName.ToUpper(), text);
                }
            }
        }

        /// <summary>
        /// Converts the named parameter's value to a Guid; a null parameter yields Guid.Empty.
        /// </summary>
        public static Guid GetGuid(SqlCommand cmd, string parameterName)
        {
            SqlParameter parameter = cmd.Parameters[parameterName];
            if (parameter != null)
                return ralraRex.MetaData.Core.Utils.GetGuid(parameter.Value);
            return Guid.Empty;
        }

        public static string ClearStrongType(this string type)
        {
            if (!string.IsNullOrEmpty(type))
            {
                string[] parts = type.Split(',');
                if (parts.Length > 2)
                    type = string.Format("{0}, {1}", parts[0], parts[1]);
            }
            return type;
        }

        public static bool PreparedReplicationType()
        {
            return Replication_BL.PreparedReplicationType();
        }

        public static bool IsEnableActionPrepareForReplication()
        {
            return Replication_BL.IsEnableActionPrepareForReplication();
        }

        public static bool DocumentIsLocked(Guid idRowGlobal)
        {
            return Replication_BL.DocumentIsLocked(idRowGlobal);
        }

        public static bool IsDocumentForClientOfReplication(Guid idRowGlobal)
        {
            return Replication_BL.IsDocumentForClientOfReplication(idRowGlobal);
        }

        private static bool ReplSessionImportDebugToFile()
        {
            if (replSessionImportDebugToFile == null)
            {
                // Any non-null option value turns the dump on; the result is cached, so a later
                // change to the option is not seen by this process.
                string option = ralraRex.CommonEx.SysOption.GetValue("REPL_SESSION_IMPORT_DEBUG_TO_FILE");
                replSessionImportDebugToFile = option != null ? "DEBUG" : "NONE";
            }
            return replSessionImportDebugToFile == "DEBUG";
        }

        /// <summary>
        /// When the dump is on, appends cmdText to ReplImport_&lt;sessionId&gt;.sql beside the
        /// executable. A start call first deletes that session's previous file and logs its path;
        /// every exception is swallowed, so a failing dump does not reach the caller.
        /// </summary>
        public static void SaveImportProcessToFile(Guid sessionId, string cmdText, bool start)
        {
            try
            {
                if (!ReplSessionImportDebugToFile())
                    return;

                string folder = Path.GetDirectoryName(Application.ExecutablePath);
                string fileName = Path.Combine(folder, string.Format("ReplImport_{0}.sql", sessionId.ToString()));
                if (start)
                {
                    File.Delete(fileName);
                    ReplicationUtils.WriteLog(string.Format("\tПроцесс импорта записан в файл: {0}", fileName), new object[0]);
                }
                using (StreamWriter writer = new StreamWriter(fileName, true))
                {
                    writer.Write(cmdText);
                }
            }
            catch
            {
            }
        }
    }
}
