/*
 * Transfers the PARAMETERS text of supplier data checks between databases, one plain text file per
 * check, named by its global id. Export calls the export procedure for each row's
 * ID_SUPPLIER_DATA_CHECKS_GLOBAL and saves the PARAMETERS value from the first returned row.
 * Import reads the listed files back and passes each text with its id to the import procedure.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using System.Data.SqlClient;

namespace ReplicationShared.Exchangers
{
    public class SupplierDataChecksExchanger : IReplicationFileExchange
    {
        public string[] Export(string workDir, string tableName, DataTable tabData)
        {
            workDir = Path.Combine(workDir, tableName);
            if (!Directory.Exists(workDir))
                Directory.CreateDirectory(workDir);

            List<String> ret = new List<string>();

            foreach (DataRow row in tabData.Rows)
            {
                Guid idGlobal = Utils.GetGuid(row, "ID_SUPPLIER_DATA_CHECKS_GLOBAL");

                string fnPath = Path.Combine(workDir, idGlobal.ToString());

                const string sqlText = "EXEC REPL_EXCHANGER_SUPPLIER_DATA_CHECKS_EXPORT '{0}'";
                string query = string.Format(sqlText, idGlobal);
                DataSet ds = CustomDataService.ExecText(query).AsDataSet();

                // Only the first row of the first result table is used; an empty result makes
                // Rows[0] throw and stops the export.
                string extSetting = Utils.GetString(ds.Tables[0].Rows[0], "PARAMETERS");

                // StreamWriter writes UTF-8 by default and the StreamReader in Import reads UTF-8
                // by default, so the text keeps its characters across the round trip.
                using (var fw = new StreamWriter(fnPath))
                {
                    fw.Write(extSetting);
                    fw.Flush();
                    fw.Close();
                }

                // Bare ids are returned because Import rebuilds the path from workDir and
                // tableName.
                ret.Add(idGlobal.ToString());
            }

            return ret.ToArray();
        }

        public void Import(Guid aIdSession, string workDir, string tableName, string[] files, bool canUpdate)
        {
            workDir = Path.Combine(workDir, tableName);
            var dic = new Dictionary<Guid, string>();

            // Each name must be a guid string or the constructor throws; missing files are
            // skipped, and a name given twice is loaded only once.
            foreach (var file in new List<string>(files))
            {
                Guid guid = new Guid(file);
                string fn = Path.Combine(workDir, file);
                if (!File.Exists(fn))
                    continue;
                if (dic.ContainsKey(guid))
                    continue;
                using (var r = new StreamReader(fn))
                {
                    string txt = r.ReadToEnd();
                    dic.Add(guid, txt);
                    r.Close();
                }
            }

            foreach (Guid guid in dic.Keys)
            {
                // A fresh connection and command are opened for every record, so each import call
                // runs on its own connection.
                using (var connection = new SqlConnection(new DataService_BL().ConnectionString))
                {
                    connection.Open();
                    using (var command = new SqlCommandEx("REPL_EXCHANGER_SUPPLIER_DATA_CHECKS_IMPORT", connection))
                    {
                        command.SqlCommand.CommandType = CommandType.StoredProcedure;
                        command.AddParameterIn("@ID_SUPPLIER_DATA_CHECKS_GLOBAL", SqlDbType.UniqueIdentifier, guid);
                        command.AddParameterIn("@PARAMETERS", SqlDbType.NText, dic[guid]);
                        command.ExecuteNonQuery();
                    }
                }
            }

        }
    }
}
