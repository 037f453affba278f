/*
 * Replicates the CONTENT text of NEWS rows. Export reads CONTENT for each row's ID_NEWS_GLOBAL and
 * writes it to a file named by the GUID under workDir/tableName. Import reads those files and
 * updates CONTENT on NEWS rows with the matching ID, inside a replication context switch. Import
 * only updates rows that already exist and never inserts.
 */
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System;
using System.Data;
using System.IO;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Collections.Generic;

namespace ReplicationShared.Exchangers
{
    public class NewsExchanger : IReplicationFileExchange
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
                var id = Utils.GetGuid(dataRow, "ID_NEWS_GLOBAL");

                // The bare GUID is the file name, and Import parses it back into the ID.
                var filePath = Path.Combine(workDir, id.ToString());
                var commandText = "SELECT [CONTENT] FROM NEWS WHERE ID_NEWS_GLOBAL = @ID_NEWS_GLOBAL";
                DataSet source = CustomDataService.ExecText(commandText, new SqlParameter[] { new SqlParameter("@ID_NEWS_GLOBAL", id) }).AsDataSet();
                // Reads Rows[0] without checking the count, so an ID with no NEWS row throws and
                // ends the export.
                string content = Utils.GetString(source.Tables[0].Rows[0], "CONTENT");
                using (var stream = new StreamWriter(filePath))
                {
                    stream.Write(content);
                    stream.Flush();
                    stream.Close();
                }

                files.Add(id.ToString());
            }
            return files.ToArray();
        }

        public void Import(Guid aIdSession, string workDir, string tableName, string[] files, bool canUpdate)
        {
            workDir = Path.Combine(workDir, tableName);

            var news = new Dictionary<Guid, string>();
            foreach (string fileName in new List<string>(files))
            {
                // A name that is not a GUID throws a FormatException. A repeated name makes
                // news.Add throw an ArgumentException, because Dictionary.Add rejects existing
                // keys.
                Guid id = new Guid(fileName);
                string pathFile = Path.Combine(workDir, fileName);
                if (File.Exists(pathFile))
                {
                    string content;
                    using (var stream = new StreamReader(pathFile))
                    {
                        content = stream.ReadToEnd();
                        news.Add(id, content);
                        stream.Close();
                    }
                }
            }

            foreach (Guid id in news.Keys)
            {
                // Opens a new connection for each news item, and each update runs as its own
                // command.
                using (var connection = new SqlConnection(new DataService_BL().ConnectionString))
                {
                    connection.Open();
                    //нужно отключить триггер, чтоб не уходила репликация другим поставщикам
                    var commandText = string.Format(
@"EXEC USP_CONTEXT_SET_REPLICATION_CONTEXT 1 {0}" +
@"UPDATE NEWS SET [CONTENT] = @CONTENT WHERE ID_NEWS_GLOBAL = @ID_NEWS_GLOBAL {0}" +
@"EXEC USP_CONTEXT_SET_REPLICATION_CONTEXT 0 ", Environment.NewLine);
                    using (var command = new SqlCommandEx(commandText, connection))
                    {
                        command.SqlCommand.CommandType = CommandType.Text;
                        // NText carries the content, which is read from the file as one string.
                        command.AddParameterIn("@CONTENT", SqlDbType.NText, news[id]);
                        command.AddParameterIn("@ID_NEWS_GLOBAL", SqlDbType.UniqueIdentifier, id);
                        command.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
