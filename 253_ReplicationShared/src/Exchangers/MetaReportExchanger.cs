/*
 * Replicates meta reports as binary files. Export calls the export procedure for each row's
 * ID_META_REPORT_GLOBAL and writes two files per report, "<guid>_assembly" and
 * "<guid>_debug_info", holding those column bytes. Import takes the GUID and column name back out
 * of each file name, reads the bytes and passes them to the import procedure. A NULL column is
 * exported as an empty file and imported as DBNull, so the value survives the round trip.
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
    public class MetaReportExchanger : IReplicationFileExchange
    {
        public string[] Export(string workDir, string tableName, DataTable dataTable)
        {
            workDir = Path.Combine(workDir, tableName);
            if (!Directory.Exists(workDir))
            {
                Directory.CreateDirectory(workDir);
            }
            var files = new List<string>();
            // These buffers are reassigned for every row and column, not reused across them.
            byte[] debug, assemb;
            foreach (DataRow row in dataTable.Rows)
            {
                Guid id = Utils.GetGuid(row, "ID_META_REPORT_GLOBAL");

                string commandText = "EXEC REPL_EXCHANGER_META_REPORT_EXPORT @ID";
                // Reads Rows[0] of the result without checking the count, so a report ID with no
                // row throws and ends the export.
                var dbc = CustomDataService.ExecText(commandText, new SqlParameter[] { new SqlParameter("@ID", id) }).AsDataSet();

                string filePathAssemb = Path.Combine(workDir, string.Format("{0}_{1}", id.ToString(), "assembly"));
                // DBNull becomes an empty array, so an empty file is still written. This keeps two
                // files per report in the returned list.
                assemb = (dbc.Tables[0].Rows[0]["assembly"] != DBNull.Value) ? (byte[])dbc.Tables[0].Rows[0]["assembly"] : new byte[] { };
                using (var stream = new FileStream(filePathAssemb, FileMode.Create))
                {
                    stream.Write(assemb, 0, assemb.Length);
                    stream.Flush();
                    stream.Close();
                }
                // Only the file name goes into the result, and Import combines it with its own
                // workDir/tableName.
                files.Add(Path.GetFileName(filePathAssemb));

                string filePathDebug = Path.Combine(workDir, string.Format("{0}_{1}", id.ToString(), "debug_info"));
                debug = (dbc.Tables[0].Rows[0]["debug_info"] != DBNull.Value) ? (byte[])dbc.Tables[0].Rows[0]["debug_info"] : new byte[] { };
                using (var stream = new FileStream(filePathDebug, FileMode.Create))
                {
                    stream.Write(debug, 0, debug.Length);
                    stream.Flush();
                    stream.Close();
                }

                files.Add(Path.GetFileName(filePathDebug));
            }

            return files.ToArray();
        }

        public void Import(Guid aIdSession, string workDir, string tableName, string[] files, bool canUpdate)
        {
            workDir = Path.Combine(workDir, tableName);
            foreach (string file in files)
            {
                // The names carry no dot, so GetFileNameWithoutExtension returns them unchanged
                // apart from stripping any directory part.
                string fileName = Path.GetFileNameWithoutExtension(file);
                // The first 36 characters are the GUID in its hyphenated form, and character 36 is
                // the underscore separator. From "…0000_debug_info" this yields ID …0000 and
                // column "debug_info". Names shorter than 37 characters throw
                // ArgumentOutOfRangeException.
                Guid idType = new Guid(fileName.Substring(0, 36));
                string columnName = fileName.Substring(37, fileName.Length - 37);

                var pathFile = Path.Combine(workDir, fileName);
                if (File.Exists(pathFile))
                {
                    byte[] data;
                    using (var stream = new FileStream(pathFile, FileMode.Open))
                    {
                        data = new byte[stream.Length];
                        stream.Read(data, 0, data.Length);
                        stream.Close();
                    }
                    if (data != null)
                        ImportData(idType, columnName, data);
                }
            }
        }

        /// <summary>
        /// Opens a new connection for each file. The column name goes to the procedure as a
        /// parameter, so the procedure chooses which column receives the bytes. An empty array is
        /// sent as DBNull, which undoes Export's mapping of NULL to an empty file.
        /// </summary>
        private void ImportData(Guid id, string columnName, byte[] data)
        {
            using (var connection = new SqlConnection(new DataService_BL().ConnectionString))
            {
                using (var command = new SqlCommandEx("REPL_EXCHANGER_META_REPORT_IMPORT", connection))
                {
                    object objData;
                    if (data.Length != 0)
                        objData = data;
                    else
                        objData = DBNull.Value;

                    command.AddParameterIn("@ID_META_REPORT_GLOBAL", SqlDbType.UniqueIdentifier, id);
                    command.AddParameterIn("@DATA", SqlDbType.Image, objData);
                    command.AddParameterIn("@COLUMN_NAME", SqlDbType.VarChar, columnName);
                    command.SqlCommand.CommandType = CommandType.StoredProcedure;

                    // Opened only after the parameters are set; both using blocks close the
                    // command and connection even when ExecuteNonQuery throws.
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
