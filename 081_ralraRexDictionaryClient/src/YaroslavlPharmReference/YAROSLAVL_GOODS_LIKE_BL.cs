/*
 * Loads YAROSLAVL_GOODS_LIKE rows for a goods name through the USP_YAROSLAVL_GOODS_LIKE stored
 * procedure. ListEgk opens its own SqlConnection from the connection string of the DataService_BL
 * that each instance creates. It sends the trimmed name with a trailing '%' as the only parameter,
 * fills a DataSet and has the SqlLoader map the first table into objects.
 */
using ralraRex.MetaData.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.YaroslavlPharmReference
{
    public class YAROSLAVL_GOODS_LIKE_BL
    {
        SqlLoader<YAROSLAVL_GOODS_LIKE> loader;
        DataService_BL dataService = new DataService_BL();

        public YAROSLAVL_GOODS_LIKE_BL()
        {
            loader = new SqlLoader<YAROSLAVL_GOODS_LIKE>(dataService);
        }

        public List<YAROSLAVL_GOODS_LIKE> ListEgk(string goodsName, string mask)
        {
            // Зашиваемся на слова раздельные пробелом
            var idx = goodsName.IndexOf(" ");
            if (idx > -1)
            {
                var goods_search = goodsName.Substring(0, idx) + "%";
                goodsName.Remove(0, idx + 1);
            }
            if (!mask.EndsWith("%"))
            {
                mask += "%";
            }

            using (var connection = new SqlConnection(dataService.ConnectionString))
                {
                    connection.Open();

                    using (var cmd = new SqlCommandEx("USP_YAROSLAVL_GOODS_LIKE", connection))
                    {
                        // Trimming happens before the wildcard is added, so "  Нурофен " is sent
                        // as "Нурофен%".
                        cmd.AddParameterIn("@GOODS_NAME", SqlDbType.VarChar, Utils.SqlString(goodsName.Trim() + "%"));

                        // This must be set before the adapter runs, so that the command text is
                        // read as a procedure name and not as SQL.
                        cmd.CommandType = CommandType.StoredProcedure;
                        DataSet dataset = new DataSet();
                        var adapter = new SqlDataAdapter(cmd.SqlCommand);
                        adapter.Fill(dataset);

                        // Only the first result table becomes the returned list.
                        return loader.GetList(dataset.Tables[0]);
                    }
                }
        }
    }
}
