/*
 * Lists and loads SYS_MESSAGE records through a SqlLoader bound to the table of that name. Values
 * are changed only through two stored procedures. Deriving from MarshalByRefObject means callers
 * in another application domain work with this object by reference, not with a copy.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Server.Core
{
    public class SYS_MESSAGE_BL : MarshalByRefObject
    {
        public const string TableName = "SYS_MESSAGE";

        private readonly IDataService _dataService;
        private readonly SqlLoader<SYS_MESSAGE> _loader;

        /// <summary>
        /// Each instance builds its own DataService_BL and a loader on top of it, so nothing is
        /// shared between instances.
        /// </summary>
        public SYS_MESSAGE_BL()
        {
            _dataService = new DataService_BL();
            _loader = new SqlLoader<SYS_MESSAGE>(TableName, _dataService);
        }

        public List<SYS_MESSAGE> List()
        {
            List<SYS_MESSAGE> list = _loader.GetList();
            return list;
        }

        public SYS_MESSAGE Load(long sysMessageId)
        {
            SYS_MESSAGE item = _loader.LoadById(sysMessageId);
            return item;
        }

        public void SetValue(SYS_MESSAGE item)
        {
            // CODE identifies the message to the procedure, and VALUE and FOR_REPLICATION are
            // passed as nullable VarChar and Bit parameters.
            CustomDataService.ExecStoredProc(
                "dbo.USP_SYS_MESSAGE_SET_VALUE",
                new[] {
                    CustomDataService.CreateNullableSqlParameter("@CODE", SqlDbType.VarChar, item.CODE),
                    CustomDataService.CreateNullableSqlParameter("@VALUE", SqlDbType.VarChar, item.VALUE),
                    CustomDataService.CreateNullableSqlParameter("@FOR_REPLICATION", SqlDbType.Bit, item.FOR_REPLICATION), 
                }).AsNonQuery();
        }
        
        public void ResetValue(SYS_MESSAGE item)
        {
            // Only CODE is sent; the procedure is given nothing else to identify the message.
            CustomDataService.ExecStoredProc(
                "dbo.USP_SYS_MESSAGE_RESET_VALUE",
                new[] {
                    CustomDataService.CreateNullableSqlParameter("@CODE", SqlDbType.VarChar, item.CODE), 
                }).AsNonQuery();
            // Runs only if the procedure call did not throw. It puts DEF_VALUE into the caller's
            // object so that it matches the reset without a reload.
            item.VALUE = item.DEF_VALUE;
        }
    }
}
