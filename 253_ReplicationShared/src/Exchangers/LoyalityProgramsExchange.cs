/*
 * Moves loyalty programs between databases as one text file per program. Export runs the export
 * procedure for each row's ID_LOYALITY_PROGRAM_GLOBAL and writes the returned PARAMS text to a
 * file named by the GUID under workDir/tableName. Import reads those files back and sends each
 * one's text as XML to the import procedure. Both sides join workDir and tableName the same way,
 * so they must be given the same pair of values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ReplicationShared.Exchangers
{
    public class LoyalityProgramsExchange : IReplicationFileExchange
    {
        public string[] Export(string workDir, string tableName, DataTable tabData)
        {
            // The table name becomes a subfolder, which keeps each table's files apart within one
            // work directory.
            workDir = Path.Combine(workDir, tableName);
            if (!Directory.Exists(workDir))
            {
                Directory.CreateDirectory(workDir);
            }
            var files = new List<string>();
            foreach (DataRow dataRow in tabData.Rows)
            {
                var id = Utils.GetGuid(dataRow, "ID_LOYALITY_PROGRAM_GLOBAL");

                var filePath = Path.Combine(workDir, id.ToString());
                var commandText = "EXEC REPL_EXCHANGER_LOYALITY_PROGRAMS_EXPORT @ID";

                // Reads Rows[0] without checking the row count, so an ID for which the procedure
                // returns no row throws and ends the export.
                DataSet source = CustomDataService.ExecText(commandText, new SqlParameter[] { new SqlParameter("@ID", id) }).AsDataSet();
                string programString = Utils.GetString(source.Tables[0].Rows[0], "PARAMS");

                File.WriteAllText(filePath, programString);
                // Only the bare GUID is returned, not the full path; Import turns that name back
                // into the ID.
                files.Add(id.ToString());
            }
            return files.ToArray();
        }

        public void Import(Guid aIdSession, string workDir, string tableName, string[] files, bool canUpdate)
        {
            workDir = Path.Combine(workDir, tableName);

            //Канальные программы лояльности
            var loyalityPrograms = new Dictionary<Guid, string>();
            // A name that is not in GUID form throws a FormatException from new Guid. Missing
            // files are skipped, and a repeated ID keeps its first file.
            foreach (string fileName in new List<string>(files))
            {
                Guid id = new Guid(fileName);
                var file = Path.Combine(workDir, fileName);
                if (!File.Exists(file) || loyalityPrograms.ContainsKey(id))
                {
                    continue;
                }
                string programString = File.ReadAllText(file);
                loyalityPrograms.Add(id, programString);
            }

            // One connection serves every program, and each procedure call runs on its own. A
            // failure partway through leaves the earlier programs already imported.
            using (var connection = new SqlConnection(new DataService_BL().ConnectionString))
            {
                connection.Open();
                foreach (Guid id in loyalityPrograms.Keys)
                {
                    using (var command = new SqlCommandEx("REPL_EXCHANGER_LOYALITY_PROGRAMS_IMPORT", connection))
                    {
                        command.SqlCommand.CommandType = CommandType.StoredProcedure;
                        command.AddParameterIn("@ID_LOYALITY_PROGRAM_GLOBAL", SqlDbType.UniqueIdentifier, id);
                        command.AddParameterIn("@PARAMS", SqlDbType.Xml, loyalityPrograms[id]);
                        command.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
