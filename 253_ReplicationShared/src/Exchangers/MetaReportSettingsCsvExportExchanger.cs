/*
 * Replicates two text settings of each meta report. Export calls the export procedure for each
 * row's ID_META_REPORT_GLOBAL and writes BASE_SETTINGS and CURRENT_SETTINGS to the text files
 * "<guid>_BASE_SETTINGS" and "<guid>_CURRENT_SETTINGS". Import takes the GUID and column name back
 * out of each file name and sends the text to the import procedure with that column name. A report
 * for which the procedure returns no row produces no files.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ReplicationShared.Exchangers
{
    public class MetaReportSettingsCsvExportExchanger : IReplicationFileExchange
    {
        public string[] Export(string workDir, string tableName, DataTable tabData)
        {
            workDir = Path.Combine(workDir, tableName);
            if (!Directory.Exists(workDir))
            {
                Directory.CreateDirectory(workDir);
            }

            var files = new List<string>();
            foreach (DataRow dataRow in tabData.Rows)
            {
                var id = Utils.GetGuid(dataRow, "ID_META_REPORT_GLOBAL");
                string commandText = "EXEC REPL_EXCHANGER_META_REPORT_SETTINGS_CSV_EXPORT_EXPORT @ID";
                var dbc = CustomDataService.ExecText(commandText, new SqlParameter[] { new SqlParameter("@ID", id) }).AsDataSet();
                // Unlike indexing Rows[0] straight away, this skips report IDs with no settings
                // row instead of throwing.
                if (dbc.Tables[0].Rows.Count > 0)
                {
                    //очтет
                    string baseSettingsPath = Path.Combine(workDir, string.Format("{0}_{1}", id.ToString(), "BASE_SETTINGS"));
                    string baseSettings = Utils.GetString(dbc.Tables[0].Rows[0]["BASE_SETTINGS"]);
                    using (var stream = new StreamWriter(baseSettingsPath))
                    {
                        stream.Write(baseSettings);
                        stream.Flush();
                        stream.Close();
                    }
                    // The full path is returned here. Import applies GetFileNameWithoutExtension
                    // to each entry, which strips the directory, so a full path and a bare name
                    // resolve to the same file.
                    files.Add(baseSettingsPath.ToString());

                    //настройки
                    string currentSettingsPath = Path.Combine(workDir, string.Format("{0}_{1}", id.ToString(), "CURRENT_SETTINGS"));
                    string currentSettings = Utils.GetString(dbc.Tables[0].Rows[0]["CURRENT_SETTINGS"]);
                    using (var stream = new StreamWriter(currentSettingsPath))
                    {
                        stream.Write(currentSettings);
                        stream.Flush();
                        stream.Close();
                    }
                    files.Add(currentSettingsPath.ToString());
                }
            }
            return files.ToArray();
        }

        public void Import(Guid aIdSession, string workDir, string tableName, string[] files, bool canUpdate)
        {
            // Files are looked up under workDir/tableName, the same folder Export writes to.
            workDir = Path.Combine(workDir, tableName);
            foreach (string file in files)
            {
                string columnName = null;
                string settings = null;
                string fileName = Path.GetFileNameWithoutExtension(file);
                // The first 36 characters are the GUID, character 36 is the underscore, and the
                // rest is the column. For example "…0000_CURRENT_SETTINGS" gives column
                // "CURRENT_SETTINGS". Names shorter than 37 characters throw
                // ArgumentOutOfRangeException.
                Guid idType = new Guid(fileName.Substring(0, 36));
                columnName = fileName.Substring(37, fileName.Length - 37);

                var pathFile = Path.Combine(workDir, fileName);
                if (File.Exists(pathFile))
                {
                    if (File.Exists(pathFile))
                    {
                        using (var stream = new StreamReader(pathFile))
                        {
                            settings = stream.ReadToEnd();
                            stream.Close();
                        }
                    }
                    // Runs only when the file exists, so settings holds the file text, which is
                    // empty for an empty file.
                    ImportData(idType, columnName, settings);
                }
            }
        }

        /// <summary>
        /// Opens a new connection for each file. Empty text is sent as DBNull, so an empty exported
        /// setting is cleared on import. A null data argument throws a NullReferenceException at
        /// data.Length.
        /// </summary>
        private void ImportData(Guid id, string columnName, string data)
        {
            using (var connection = new SqlConnection(new DataService_BL().ConnectionString))
            {
                using (var command = new SqlCommandEx("REPL_EXCHANGER_META_REPORT_SETTINGS_CSV_EXPORT_IMPORT", connection))
                {
                    command.AddParameterIn("@ID_META_REPORT_GLOBAL", SqlDbType.UniqueIdentifier, id);
                    // The (object) cast lets the conditional choose between a string and
                    // DBNull.Value.
                    command.AddParameterIn("@DATA", SqlDbType.Text, (data.Length != 0) ? (object)data : DBNull.Value);
                    command.AddParameterIn("@COLUMN_NAME", SqlDbType.VarChar, columnName);
                    command.SqlCommand.CommandType = CommandType.StoredProcedure;

                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
        }

    }
}
