/*
 * Runs stored procedures of the USP_YAROSLAVL_GOODS family. ListGoods returns YAROSLAVL_GOODS
 * rows, while Bind and UnBind execute procedures that take a goods id and codes and hand nothing
 * back. All of them share the one DataService_BL that each instance creates. ListGoods opens its
 * own SqlConnection from that service's connection string, and Bind and UnBind go through its
 * Execute.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Dapper;

namespace ralraRex.Dictionary.Client.YaroslavlPharmReference
{
	public class YAROSLAVL_GOODS_BL
	{
        SqlLoader<YAROSLAVL_GOODS> loader;
        DataService_BL dataService = new DataService_BL();
        public YAROSLAVL_GOODS_BL()
        {
            // The loader is built with the procedure name and the data service; ListGoods uses
            // only its overload that maps a given table.
            loader = new SqlLoader<YAROSLAVL_GOODS>("USP_YAROSLAVL_GOODS", dataService);
        }

        private List<YAROSLAVL_GOODS> GetList()
        {
            return loader.GetList();
        }

        public List<YAROSLAVL_GOODS> ListGoods(long idStore, bool noExternalCode, bool onlyRemains, string szGoodsName)
        {
            using (var connection = new SqlConnection(dataService.ConnectionString))
            {
                connection.Open();

                using (var cmd = new SqlCommand("EXEC USP_YAROSLAVL_GOODS @ID_STORE , @NO_EXTERNAL_CODE , @ONLY_REMAINS , @GOODS_NAME", connection))
                {
                    cmd.Parameters.Add("@ID_STORE", SqlDbType.BigInt).Value = idStore;
                    // Both flags are sent as int 1 or 0, so noExternalCode=true sends 1.
                    cmd.Parameters.Add("@NO_EXTERNAL_CODE", SqlDbType.Int).Value = noExternalCode ? 1 : 0;
                    cmd.Parameters.Add("@ONLY_REMAINS", SqlDbType.Int).Value = onlyRemains ? 1 : 0;
                    // A trailing '%' is appended; a null name becomes just '%', because C#
                    // concatenation treats null as empty.
                    cmd.Parameters.Add("@GOODS_NAME", SqlDbType.VarChar).Value = szGoodsName + "%";

                    var dataset = new DataSet();
                    using (var adapter = new SqlDataAdapter(cmd))
                    {
                        adapter.Fill(dataset);
                    }

                    // Only the first result table is mapped into objects.
                    return loader.GetList(dataset.Tables[0]);
                }
            }
        }

        public void Bind(long nIdGoods, long nCodeOld, long nCodeNew)
        {
            // The ids are formatted into the command text, so Bind(5, 10, 20) runs "EXEC
            // USP_YAROSLAVL_GOODS_BIND 5 , 10 , 20".
            var sql = string.Format("EXEC USP_YAROSLAVL_GOODS_BIND {0} , {1} , {2}", nIdGoods, nCodeOld, nCodeNew);
            dataService.Execute(sql);
        }

        public void UnBind(long nIdGoods, long nCode)
        {
            var sql = string.Format("EXEC USP_YAROSLAVL_GOODS_UNBIND {0} , {1}", nIdGoods, nCode);
            dataService.Execute(sql);
        }
    }
}
