/*
 * Lists and loads SYS_OPTION records through a SqlLoader bound to the table of that name. Option
 * values are saved through a stored procedure. GetDatabaseInfo runs a separate procedure through
 * the same data service and returns its raw DataSet. As a MarshalByRefObject, the object is used
 * by reference across application-domain boundaries.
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
    public class SYS_OPTION_BL : MarshalByRefObject
    {
        private SqlLoader<SYS_OPTION> loader;
        private IDataService dataService;

        public SYS_OPTION_BL()
        {
            dataService = new DataService_BL();
            // The loader and GetDatabaseInfo share this one data service instance.
            loader = new SqlLoader<SYS_OPTION>("SYS_OPTION", dataService);
        }

        public List<SYS_OPTION> List()
        {
            List<SYS_OPTION> list = loader.GetList();
            return list;
        }

        public SYS_OPTION Load(long optionId)
        {
            SYS_OPTION item = loader.LoadById(optionId);
            return item;
        }
        
        public void SaveValue(SYS_OPTION item)
        {
            // The parameters are shaped like those in SYS_MESSAGE_BL.SetValue: CODE, VALUE and
            // FOR_REPLICATION, each nullable.
            CustomDataService.ExecStoredProc(
                "dbo.USP_SYS_OPTION_SAVE_VALUE",
                new[] {
                    CustomDataService.CreateNullableSqlParameter("@CODE", SqlDbType.VarChar, item.CODE),
                    CustomDataService.CreateNullableSqlParameter("@VALUE", SqlDbType.VarChar, item.VALUE),
                    CustomDataService.CreateNullableSqlParameter("@FOR_REPLICATION", SqlDbType.Bit, item.FOR_REPLICATION), 
                }).AsNonQuery();
        }

        public DataSet GetDatabaseInfo()
        {
            // Sent as plain SQL text rather than a stored-procedure command, and the DataSet is
            // returned unchanged.
            DataSet result = dataService.Execute("EXEC USP_DATABASE_INFO");
            return result;
        }
    }
}
