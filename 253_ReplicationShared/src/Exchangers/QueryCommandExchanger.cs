/*
 * Moves stored query commands between databases as one file per query. Export asks the database
 * for each query's signed hash and command bytes and writes them back to back into a file named by
 * the query's global id. Import reads those files back and hands the two parts to a stored
 * procedure. The file name is the only carrier of the id, so Import must get the same bare guid
 * strings that Export returned, and both sides work in the same tableName subfolder of workDir.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;

namespace ReplicationShared.Exchangers
{
    public class QueryCommandExchanger : IReplicationFileExchange
    {
        public string[] Export(string workDir, string tableName, System.Data.DataTable dataTable)
        {
            workDir = Path.Combine(workDir, tableName);
            if (!Directory.Exists(workDir))
                Directory.CreateDirectory(workDir);

            List<String> ret = new List<string>();

            foreach (DataRow row in dataTable.Rows)
            {
                Guid idQueryGlobal = Utils.GetGuid(row, "ID_QUERY_GLOBAL");

                string fnQuery = Path.Combine(workDir, idQueryGlobal.ToString());

                const string sqlText = "EXEC REPL_EXCHANGER_QUERY_COMMAND_EXPORT '{0}'";
                string query = string.Format(sqlText, idQueryGlobal);
                DataSet ds = CustomDataService.ExecText(query).AsDataSet();

                byte[] command = (byte[])ds.Tables[0].Rows[0]["COMMAND"];
                byte[] signedHash = (byte[])ds.Tables[0].Rows[0]["SIGNED_HASH"];

                using (var fw = new FileStream(fnQuery, FileMode.Create))
                {
                    // The hash is written first with no length prefix; Import cuts every file at
                    // byte 128, so it relies on the hash being exactly that long.
                    fw.Write(signedHash, 0, signedHash.Length);
                    fw.Write(command, 0, command.Length);
                    fw.Flush();
                    fw.Close();
                }

                // Only the bare guid is returned, not the full path, because Import combines it
                // with workDir and tableName itself.
                ret.Add(idQueryGlobal.ToString());
            }

            return ret.ToArray();
        }

        public void Import(Guid aIdSession, string workDir, string tableName, string[] files, bool canUpdate)
        {
            workDir = Path.Combine(workDir, tableName);
            var dic = new Dictionary<Guid, byte[]>();

            // A name that is not a guid string makes the Guid constructor throw and stops the
            // whole import; missing files are skipped and a name given twice is read once.
            foreach (var file in new List<string>(files))
            {
                Guid guid = new Guid(file);
                string fn = Path.Combine(workDir, file);
                if (!File.Exists(fn))
                    continue;
                if (dic.ContainsKey(guid))
                    continue;
                using (var r = new FileStream(fn, FileMode.Open))
                {
                    byte[] buffer = new byte[r.Length];
                    r.Read(buffer, 0, buffer.Length);
                    dic.Add(guid, buffer);
                    r.Close();
                }
            }

            using (var connection = new SqlConnection(new DataService_BL().ConnectionString))
            using (var command = new SqlCommandEx("REPL_EXCHANGER_QUERY_COMMAND_IMPORT", connection))
            {
                // The parameters are created once with DBNull placeholders and their values are
                // replaced for each record, so one open connection and command serve every file.
                command.AddParameterIn("@ID_QUERY_GLOBAL", SqlDbType.UniqueIdentifier, DBNull.Value);
                command.AddParameterIn("@SIGNED_HASH", SqlDbType.Binary, DBNull.Value);
                command.AddParameterIn("@COMMAND", SqlDbType.Image, DBNull.Value);
                command.SqlCommand.CommandType = CommandType.StoredProcedure;
                connection.Open();

                foreach (Guid guid in dic.Keys)
                {
                    byte[] cmd = dic[guid];
                    byte[] signedHash = new byte[128];
                    // For a 300-byte file this gives a 128-byte hash and 172 bytes of command
                    // text; a file under 128 bytes yields a negative size and throws.
                    byte[] rawText = new byte[cmd.Length - 128];

                    int i = 0;
                    foreach (byte b in cmd)
                    {
                        if (i < 128)
                            signedHash[i] = b;
                        else
                            rawText[i - 128] = b;
                        i++;
                    }

                    command.SqlCommand.Parameters["@SIGNED_HASH"].Value = signedHash;
                    command.SqlCommand.Parameters["@COMMAND"].Value = rawText;
                    command.SqlCommand.Parameters["@ID_QUERY_GLOBAL"].Value = guid;
                    command.ExecuteNonQuery();
                }
            }

        }

    }
}
