/*
 * Server component that lists the goods of a store together with their farm bindings, and rebinds
 * or unbinds a goods item from a farm. The constructor creates one DataService_BL and a SqlLoader
 * built on it. ListGoods opens its own connection, runs the list procedure and maps the first
 * result table through the loader. Bind and UnBind send EXEC statements through the shared data
 * service.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Common;
using ralraRex.Common.ConfigSystem;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Dictionary.Client
{
    public class FARM_BINDING_BL : ServerComponent
    {
        private DataService_BL dataService;
        private SqlLoader<FARM_BINDING> loader;

        public FARM_BINDING_BL()
            : base()
        {
            dataService = new DataService_BL();
            loader = new SqlLoader<FARM_BINDING>(dataService);
        }

        public List<FARM_BINDING> ListGoods(long id_store, bool no_farm_code, bool only_remains, string goods_name)
        {
            using (SqlConnection cn = new SqlConnection(Configuration.ConnectionString))
            {
                cn.Open();
                using (SqlCommandEx sqlCommand = new SqlCommandEx("USP_FARM_BINDING_LIST", cn))
                {
                    sqlCommand.AddParameterIn("@ID_STORE", SqlDbType.BigInt, id_store);
                    // The boolean filters are sent as bit values 1 or 0.
                    sqlCommand.AddParameterIn("@NO_FARM_CODE", SqlDbType.Bit, no_farm_code ? 1 : 0);
                    sqlCommand.AddParameterIn("@ONLY_REMAINS", SqlDbType.Bit, only_remains ? 1 : 0);
                    // A percent sign is appended, so the name acts as a prefix pattern. An empty
                    // name gives "%", and so does a null name, because string concatenation treats
                    // null as empty.
                    sqlCommand.AddParameterIn("@GOODS_NAME", SqlDbType.VarChar, goods_name + '%');
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand.SqlCommand);
                    DataSet dataSet = new DataSet();
                    adapter.Fill(dataSet);
                    // Only the first table of the result is read. The list is built before the
                    // using blocks close the command and the connection.
                    return loader.GetList(dataSet.Tables[0]);
                }
            }
        }

        public void Bind(long id_goods, long id_farm_old, long id_farm_new)
        {
            // The ids are written into the EXEC text as plain numbers, in the order goods, old
            // farm, new farm.
            string strSQL = string.Format(
                "EXEC USP_FARM_BINDING_BIND {0}, {1}, {2}",
                id_goods, id_farm_old, id_farm_new);
            dataService.Execute(strSQL);
        }

        public void UnBind(long id_goods, long id_farm)
        {
            // The arguments go in the order goods, then farm.
            string strSQL = String.Format(
                "EXEC USP_FARM_BINDING_UNBIND {0} , {1}",
                id_goods, id_farm);
            dataService.Execute(strSQL);
        }
    }
}
