/*
 * Runs a list of SQL command texts one at a time on the replication connection. Each GetNextDs
 * call fills a fresh DataSet from the next command and passes it to the base through SetDataSet,
 * then returns true. It returns false once the list is used up.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Replication;

namespace ReplicationLib.Client
{
    /// <summary>
    /// Пакет начальной выгрузки: каждая команда списка (EXEC процедуры выгрузки таблицы)
    /// выполняется по очереди на соединении репликации и даёт свой DataSet пар таблиц.
    /// </summary>
    public class ReplicationSessionDataSetExportMulty : ReplicationSessionDataSetExportSimple
    {
        private readonly List<string> commands;
        private int commandIndex = -1;

        public ReplicationSessionDataSetExportMulty(List<string> commands)
            : base(null)
        {
            this.commands = commands ?? new List<string>();
        }

        public override bool GetNextDs()
        {
            // commandIndex starts at -1, so the first call runs commands[0]; a null or empty list
            // makes the first call return false.
            commandIndex++;
            if (commandIndex >= commands.Count)
                return false;

            DataSet ds = new DataSet();
            using (SqlCommand cmd = new SqlCommand(commands[commandIndex], ReplicationConnection.Connection))
            {
                cmd.CommandType = CommandType.Text;
                // A timeout of 0 lets one long table export run without limit.
                cmd.CommandTimeout = 0;
                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    adapter.Fill(ds);
            }
            SetDataSet(ds);
            return true;
        }
    }
}
