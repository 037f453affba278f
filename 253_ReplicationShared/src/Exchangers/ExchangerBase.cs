/*
 * Gives per-table exchangers a shared way to copy selected columns between databases as files. A
 * subclass sets m_FieldNameOfKey and m_ColumnInfo in its constructor. InternalExportData then
 * reads those columns for each key in the given rows and writes one text file per row and column.
 * InternalImportData recovers key and column from each file name and updates that row. A second
 * pair treats column values as stored-procedure names: it exports their definitions as one ALTER
 * script and runs an imported script batch by batch. Column updates and the import check share one
 * static connection.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Dapper;

namespace ReplicationShared.Exchangers
{
    public class ExchangerBase
    {
        /// <summary>
        /// Name of the key column. It is read from each exported row and used in every WHERE
        /// clause, so it must be set before any Internal* method runs.
        /// </summary>
        protected string m_FieldNameOfKey;
        /// <summary>
        /// Columns exchanged for the table. Each column's SqlDbType decides whether its value is
        /// written as text and how the update parameter is typed.
        /// </summary>
        protected ReplExchangeColumnInfo[] m_ColumnInfo;
        /// <summary>
        /// Static, so every exchanger instance in the process uses the same connection.
        /// </summary>
        protected static SqlConnection mReplContextConnection;

        /// <summary>
        /// Creates the connection on first use from DataService_BL's connection string and reopens
        /// it whenever it is not Open, so a get returns an open connection. Setting null makes the
        /// next get build a new one.
        /// </summary>
        public static SqlConnection ReplContextConnection
        {
            get
            {
                if (mReplContextConnection == null)
                {
                    mReplContextConnection = new SqlConnection(new DataService_BL().ConnectionString);
                }
                if (mReplContextConnection.State != ConnectionState.Open)
                {
                    mReplContextConnection.Open();
                }
                return mReplContextConnection;
            }
            set { mReplContextConnection = value; }
        }
        /// <summary>
        /// Timeout in seconds for the IS_IMPORTED query in InternalImportData, passed as Dapper's
        /// commandTimeout.
        /// </summary>
        protected static int CommandTimeoutForGetSessionStatus = 30;

        #region Обмен базовыми данными

        /// <summary>
        /// Selects the key column plus every listed column for one id. For example, key
        /// ID_ATTRIBUTE and column ENUM_VALUES give SELECT [ID_ATTRIBUTE], [ENUM_VALUES] FROM
        /// [ATTRIBUTE] WHERE [ID_ATTRIBUTE] = '&lt;id&gt;'. Callers read Rows[0], so the record
        /// must exist.
        /// </summary>
        private static DataSet GetDataFromDataBase(string aTableName, string aKeyFiledName, Guid aId, ReplExchangeColumnInfo[] aColumnInfoArr)
        {
            string locFieldList = string.Format("[{0}], ", aKeyFiledName) + String.Join(",", Array.ConvertAll(aColumnInfoArr,
                    (Converter<ReplExchangeColumnInfo, string>)(i => string.Format("[{0}]", i.FieldName))));
            string locSql = String.Format("SELECT {0} FROM [{1}] WHERE [{2}] = '{3}'", locFieldList, aTableName, aKeyFiledName, aId);
            return CustomDataService.ExecText(locSql).AsDataSet();
        }

        private static void SetDataToDataBase(string aTableName, string aKeyFiledName, Guid aId, ReplExchangeColumnInfo aColumnInfo, object aData)
        {
            // One text batch sets the replication context to 1, runs the UPDATE, then sets it back
            // to 0, with Environment.NewLine separating the statements. @ID and @DATA are bound as
            // parameters, @DATA with the column's own SqlDbType.
            string locSql = String.Format(@"EXEC USP_CONTEXT_SET_REPLICATION_CONTEXT 1 {3}UPDATE {0} SET [{1}] = @DATA WHERE [{2}] = @ID {3}EXEC USP_CONTEXT_SET_REPLICATION_CONTEXT 0 ",
                                          aTableName, aColumnInfo.FieldName, aKeyFiledName, Environment.NewLine);
            // Runs on ReplContextConnection, so the context calls and the UPDATE share one
            // session.
            using (var locCommand = new SqlCommandEx(locSql, ReplContextConnection))
            {
                locCommand.SqlCommand.CommandType = CommandType.Text;
                locCommand.AddParameterIn("@ID", SqlDbType.UniqueIdentifier, aId);
                locCommand.AddParameterIn("@DATA", aColumnInfo.FieldSqlDbType, aData);
                locCommand.ExecuteNonQuery();
            }
        }

        #endregion

        #region Обмен sql-кодом

        // * Получить SQL-код процедуры из базы *
        private static string GetProcCode(string aProcName)
        {
            // A missing name yields null, which GetSqlCodeFromDataBase skips.
            if (String.IsNullOrEmpty(aProcName))
            {
                return null;
            }
            var locResult = new StringBuilder();
            try
            {
                // SP_HELPTEXT returns the definition as rows of text in one column, which are
                // joined in order. Any other table count leaves the result empty.
                var ds = CustomDataService.ExecText("EXEC SP_HELPTEXT @PROC_NAME", new SqlParameter("@PROC_NAME", aProcName)).AsDataSet();
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        var obj = dr[0];
                        if (obj != null && obj != DBNull.Value)
                        {
                            var code = obj.ToString();
                            locResult.Append(code);
                        }
                    }
                    // The trailing GO line gives SetSqlCodeToDataBase a batch boundary after the
                    // definition.
                    locResult.AppendLine("\r\nGO");
                    {
                        string code = locResult.ToString();
                        {
                            // The regex turns CREATE PROC, with any whitespace or case, into ALTER
                            // PROC. It matches only that prefix, so CREATE PROCEDURE becomes ALTER
                            // PROCEDURE at once, while a bare ALTER PROC followed by a space is
                            // widened by the Replace below.
                            var r = new Regex("CREATE\\s+PROC", RegexOptions.IgnoreCase);
                            code = r.Replace(code, "ALTER PROC");
                            code = code.Replace("ALTER PROC ", "ALTER PROCEDURE ");
                            locResult.Clear();
                            locResult.AppendLine("-------------------------------------------------------------------");
                            locResult.AppendLine("-------------------------------------------------------------------");
                            // When the procedure is missing on the target, this guard creates an
                            // empty stub, so the ALTER that follows has an object to change. It
                            // runs as its own batch, ended by the GO below.
                            locResult.AppendFormat("IF OBJECT_ID('DBO.{0}') IS NULL EXEC('CREATE PROCEDURE DBO.{0} AS RETURN')", aProcName);
                            locResult.AppendLine("\r\nGO");
                            locResult.AppendLine("-------------------------------------------------------------------");
                            locResult.Append(code);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are traced and swallowed, and whatever text was built so far, possibly
                // empty, is returned.
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
            return locResult.ToString();
        }

        // * Получить SQL-код процедур, имена которых хранятся в указанных колонках *
        private static string GetSqlCodeFromDataBase(string aTableName, string aKeyFiledName, Guid aId, ReplExchangeColumnInfo[] aColumnInfoArr)
        {
            DataSet result = GetDataFromDataBase(aTableName, aKeyFiledName, aId, aColumnInfoArr);

            var locResult = new StringBuilder();
            foreach (ReplExchangeColumnInfo locInfo in aColumnInfoArr)
            {
                // Each listed column holds a procedure name. NULL values are skipped, and the
                // scripts of the others are appended in column order.
                object value = result.Tables[0].Rows[0][locInfo.FieldName];
                if (value != null && value != DBNull.Value)
                {
                    var procName = (String)value;

                    string procCode = GetProcCode(procName);
                    if (!String.IsNullOrEmpty(procCode))
                    {
                        locResult.AppendLine(procCode);
                    }
                }
            }
            return locResult.ToString();
        }

        private static void SetSqlCodeToDataBase(String aScript)
        {
            if (!String.IsNullOrEmpty(aScript))
            {
                // Splits on GO with a non-word character on each side, such as the line breaks
                // GetProcCode puts around its GO lines; those characters are consumed by the
                // split. Each piece then runs as a separate command.
                var regEx = new Regex("[\\W]GO[\\W]", RegexOptions.IgnoreCase);
                string[] sqlList = regEx.Split(aScript);
                foreach (string code in sqlList)
                {
                    try
                    {
                        // Blank pieces, such as the text after the last GO, are skipped.
                        if (String.IsNullOrEmpty((code ?? string.Empty).Trim()))
                        {
                            continue;
                        }
                        CustomDataService.ExecText(code).AsNonQuery();
                    }
                    catch (Exception e)
                    {
                        // The error is traced and rethrown, so the remaining batches of the script
                        // do not run.
                        System.Diagnostics.Trace.WriteLine(e.Message);
                        throw;
                    }
                }
            }
        }
        #endregion

        #region Работа с файлами

        /// <summary>
        /// The subfolder is created only under an existing work directory. False makes both
        /// exporters return null.
        /// </summary>
        protected bool CreateWorkFolder(string aWork, string aSub, out string aDir)
        {
            aDir = Path.Combine(aWork, aSub);
            if (Directory.Exists(aWork))
            {
                Directory.CreateDirectory(aDir);
            }
            return Directory.Exists(aDir);
        }

        // * Сохранить в файл *
        private static bool SaveToFile(String aFileName, SqlDbType aSqlDbType, Object aColumnValue)
        {
            // Text is written in code page 1251, the same encoding LoadFromFile reads with.
            Encoding locEncoding = Encoding.GetEncoding(1251);
            // Only SQL types that TypeMapper maps to String are written. Any other type creates no
            // file, and false keeps the name out of the export list.
            if (TypeMapper.ToClrType(aSqlDbType) == typeof(String))
            {
                string locTxt = Utils.GetString(aColumnValue);
                File.WriteAllText(aFileName, locTxt, locEncoding);
                return true;
            }
            return false;
        }

        // * Загрузить из файла *
        private Object LoadFromFile(String aFileName, SqlDbType aSqlDbType)
        {
            Encoding locEncoding = Encoding.GetEncoding(1251);
            // Mirrors SaveToFile. For a type not mapped to String, it returns null without reading
            // the file.
            if (TypeMapper.ToClrType(aSqlDbType) == typeof(String))
            {
                return File.ReadAllText(aFileName, locEncoding);
            }
            return null;
        }
        #endregion

        #region Базовая и служебная функциональность

        // * Базовая реализация для Export в Local/Remote части *
        protected String[] InternalExportData(string aWorkDir, string aTableName, DataTable aTabData)
        {
            var locResult = new List<string>();
            string locDir;
            // Null when the subfolder cannot be made. An empty array when there are no rows or
            // nothing was written.
            if (!CreateWorkFolder(aWorkDir, aTableName, out locDir))
            {
                return null;
            }

            foreach (DataRow dr in aTabData.Rows)
            {
                Guid id = Utils.GetGuid(dr, m_FieldNameOfKey);
                DataSet locData = GetDataFromDataBase(aTableName, m_FieldNameOfKey, id, m_ColumnInfo);
                foreach (ReplExchangeColumnInfo locInfo in m_ColumnInfo)
                {
                    // Files are named "{id}_{FIELD}.dat"; for example, key id G and column GOODS
                    // give "G_GOODS.dat". InternalImportData relies on this layout to recover both
                    // parts.
                    string locFileName = Path.Combine(aWorkDir, aTableName, String.Format("{0}_{1}.dat", id, locInfo.FieldName));
                    // The key taken from aTabData must exist in aTableName, because row 0 is read
                    // without a check.
                    object locColumnValue = locData.Tables[0].Rows[0][locInfo.FieldName];
                    if (SaveToFile(locFileName, locInfo.FieldSqlDbType, locColumnValue))
                    {
                        locResult.Add(Path.GetFileName(locFileName));
                    }
                }
            }
            return locResult.ToArray();
        }

        // * Базовая реализация для Import в Local/Remote части *
        protected void InternalImportData(Guid aIdSession, string aWorkDir, string aTableName, string[] aFiles, bool aCanUpdate)
        {
            // Null or empty file lists mean nothing to import.
            if (aFiles == null || aFiles.Length == 0)
            {
                return;
            }
            foreach (string fileName in aFiles)
            {
                // Path.GetFileName drops any directory part of the incoming name, so only files
                // inside aWorkDir\aTableName are read. Missing files are skipped.
                string locFileName = Path.Combine(Path.Combine(aWorkDir, aTableName), Path.GetFileName(fileName));
                if (File.Exists(locFileName))
                {
                    string locFileNameWithoutExt = Path.GetFileNameWithoutExtension(locFileName);
                    // The first 36 characters are the hyphenated Guid and character 36 is the
                    // underscore, so the column name starts at 37; "<36-char id>_ENUM_VALUES"
                    // gives ENUM_VALUES. A name shorter than 37 characters or without a Guid
                    // prefix throws here.
                    var locId = new Guid(locFileNameWithoutExt.Substring(0, 36));
                    string locFieldNameOfData = locFileNameWithoutExt.Substring(37, locFileNameWithoutExt.Length - 37);
                    // Without update rights, a row is updated only when
                    // REPL_IMPORT_NEW_DCT_ELEMENT marks it as imported for this session and root
                    // table. A missing record becomes 0 through IsNull, and the file is skipped.
                    if (!aCanUpdate)
                    {
                        int locCount = ReplContextConnection.ExecuteScalar<Int32>
                        (
@"DECLARE @IS_IMPORTED bit SET @IS_IMPORTED = (
    SELECT IS_IMPORTED
    FROM REPL_IMPORT_NEW_DCT_ELEMENT tab
    WHERE 1=1
        AND tab.ID_REPLICATION_SESSION = @ID_REPLICATION_SESSION 
        AND ROOT_TABLE_NAME = @ROOT_TABLE_NAME 
        AND ID_ROW_GLOBAL = @ID_ROW_GLOBAL )
SELECT IsNull(@IS_IMPORTED,0) ",
                            new { ID_REPLICATION_SESSION = aIdSession, ROOT_TABLE_NAME = aTableName, ID_ROW_GLOBAL = locId },
                            null,
                            CommandTimeoutForGetSessionStatus,
                            CommandType.Text);

                        if (locCount == 0)
                        {
                            continue;
                        }
                    }

                    // Ищем колонку
                    ReplExchangeColumnInfo locColumnInfo = Array.Find(m_ColumnInfo,
                        p => string.Equals(p.FieldName, locFieldNameOfData, StringComparison.CurrentCultureIgnoreCase));
                    // Column names match m_ColumnInfo case-insensitively. A file for an unlisted
                    // column is ignored.
                    if (locColumnInfo != null)
                    {
                        // Обновляем значение
                        object locValue = LoadFromFile(locFileName, locColumnInfo.FieldSqlDbType);
                        // Each file updates exactly one column of one row.
                        SetDataToDataBase(aTableName, m_FieldNameOfKey, locId, locColumnInfo, locValue);
                    }
                }
            }
        }

        // * Базовая реализация для Export в Local/Remote части *
        protected String[] InternalExportSqlCode(string aWorkDir, string aTableName, DataTable aTabData)
        {
            var locResult = new List<string>();
            string locDir;
            if (!CreateWorkFolder(aWorkDir, aTableName, out locDir))
            {
                return null;
            }

            // Scripts from all rows go into one builder, so this export yields at most one file.
            var locBuilder = new StringBuilder();

            foreach (DataRow dr in aTabData.Rows)
            {
                Guid id = Utils.GetGuid(dr, m_FieldNameOfKey);
                string locSqlCode = GetSqlCodeFromDataBase(aTableName, m_FieldNameOfKey, id, m_ColumnInfo);
                if (!String.IsNullOrEmpty(locSqlCode))
                {
                    locBuilder.AppendLine(locSqlCode);
                }
            }

            if (locBuilder.Length > 0)
            {
                // The file is named "{table}_Func.sql" and written through SaveToFile as NVarChar,
                // so it uses the same code page as the data files.
                String locFileName = Path.Combine(locDir, String.Format("{0}_Func.sql", aTableName));
                if (SaveToFile(locFileName, SqlDbType.NVarChar, locBuilder.ToString()))
                {
                    locResult.Add(Path.GetFileName(locFileName));
                }
            }

            // Returns an empty array when no row produced any procedure code.
            return locResult.ToArray();
        }

        // * Базовая реализация для Import в Local/Remote части *
        protected void InternalImportSqlCode(Guid aIdSession, string aWorkDir, string aTableName, string[] aFiles, bool aCanUpdate)
        {
            if (aFiles == null || aFiles.Length == 0)
            {
                return;
            }
            foreach (string fileName in aFiles)
            {
                // Each existing file is read as text and run batch by batch. A failing batch stops
                // the import with that exception.
                string locFileName = Path.Combine(Path.Combine(aWorkDir, aTableName), Path.GetFileName(fileName));
                if (File.Exists(locFileName))
                {
                    // Читаем файл
                    var locSql = (String)LoadFromFile(locFileName, SqlDbType.NVarChar);
                    // Выполняем
                    SetSqlCodeToDataBase(locSql);
                }
            }
        }
        #endregion

    }
}
