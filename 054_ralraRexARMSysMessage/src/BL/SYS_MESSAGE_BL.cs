/*
 * Loads system message rows through the PL_SYS_MESSAGE stored procedure and looks up single
 * message texts by code in a cache. Load builds the command, runs it through the inherited
 * RunSqlCommand and maps the first result table with Loader. GetValue does not call Load. It reads
 * a code-to-text dictionary from SysMessageCache over a memory cache manager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.CommonEx;
using ralraRex.ARMSysMessage.Entities;
using ralraRex.ARMSysMessage.SysMessageCaches;
using ralraRex.ARMCacheManager;

namespace ralraRex.ARMSysMessage.BL
{
    public class SYS_MESSAGE_BL : MultiServerBL
    {
        public List<SYS_MESSAGE> Load(string code = null)
        {
            SqlCommand cmd = new SqlCommand("PL_SYS_MESSAGE");

            // With a null code no @CODE parameter is sent, so the procedure runs unfiltered by
            // code.
            if (code != null)
                cmd.Parameters.Add("@CODE", SqlDbType.VarChar).Value = code;

            cmd.CommandType = CommandType.StoredProcedure;
            DataSet ds = RunSqlCommand(ref cmd);

            // Only the first table of the returned DataSet is read; any further tables are
            // ignored.
            return Loader.List(ds.Tables[0]);
        }

        public static string GetValue(String code)
        {
            var cacheBl = new SysMessageCache(MemoryCacheManager.Create());
            var cache = cacheBl.GetCache();

            string message = null;
            // A missing code, or messages that could not be loaded, leave message null, which
            // callers treat as not found.
            if (cache != null)
                cache.TryGetValue(code, out message);

            return message;
        }

        protected readonly ConnectionStateSqlLoader<SYS_MESSAGE> Loader = new ConnectionStateSqlLoader<SYS_MESSAGE>();
    }
}
