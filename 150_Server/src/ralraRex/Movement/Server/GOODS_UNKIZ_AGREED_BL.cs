/*
 * Loads GOODS_UNKIZ_AGREED records through one stored procedure. Every overload leads into the
 * two-argument list loader. That loader sends a global id (or database NULL) and a filter string,
 * fills a DataSet and maps the first result table to entities with SqlLoaderEx. The single-record
 * loaders return the first element of that list, or null.
 */
using System;
using System.Collections.Generic;

using System.Linq;

using ralraRex.Movement.BusinessObjects;

using System.Data;
using System.Data.SqlClient;

using ralraRex.MetaData.Server;

namespace ralraRex.Movement.Server
{

    public class GOODS_UNKIZ_AGREED_BL
    {


        public IList<GOODS_UNKIZ_AGREED> LoadGoodsUnKizAgreedList(Guid idGoodsGlobal, string advFilter)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            using (SqlCommand cmd = new SqlCommand("PL_GOODS_UNKIZ_AGREED_LIST", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = 300;
                // An empty global id is sent as database NULL rather than as a value.
                object _ID_GOODS_GLOBAL = (idGoodsGlobal != Guid.Empty) ? (object)idGoodsGlobal : DBNull.Value;
                // A null filter becomes an empty string, so this parameter is never NULL.
                string _ADV_FILTER = advFilter ?? string.Empty;


                SqlParameterCollection p = cmd.Parameters;

                p.Add("@ID_GOODS_GLOBAL", SqlDbType.UniqueIdentifier).Value = _ID_GOODS_GLOBAL;
                p.Add("@ADV_FILTER", SqlDbType.NVarChar).Value = _ADV_FILTER;

                conn.Open();

                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                using (DataSet ds = new DataSet())
                {
                    da.Fill(ds);

                    DataTableCollection tables = ds.Tables;
                    // Only the first result set is mapped, and this index throws if the procedure
                    // returns no result set.
                    DataTable table = tables[0];
                    var entities = new SqlLoaderEx<GOODS_UNKIZ_AGREED>().GetList(table);
                    return entities;
                }
            }
        }


        public IList<GOODS_UNKIZ_AGREED> LoadGoodsUnKizAgreedList(Guid idGoodsGlobal)
        {
            return LoadGoodsUnKizAgreedList(idGoodsGlobal, null);
        }


        public IList<GOODS_UNKIZ_AGREED> LoadGoodsUnKizAgreedList(string advFilter)
        {
            return LoadGoodsUnKizAgreedList(Guid.Empty, advFilter);
        }

        public IList<GOODS_UNKIZ_AGREED> LoadGoodsUnKizAgreedList()
        {
            return LoadGoodsUnKizAgreedList(Guid.Empty, null);
        }

        public IList<GOODS_UNKIZ_AGREED> LoadGoodsUnKizAgreedList(long idGoods)
        {
            // For idGoods 42 this builds the filter text "ID_GOODS = 42", which is passed on with
            // an empty global id.
            var advFilter = string.Format("ID_GOODS = {0}", idGoods);
            return LoadGoodsUnKizAgreedList(advFilter);
        }





        public GOODS_UNKIZ_AGREED LoadGoodsUnKizAgreed(Guid idGoodsGlobal)
        {
            var entities = LoadGoodsUnKizAgreedList(idGoodsGlobal);
            // Returns null when no row matches, and any rows after the first are ignored.
            return entities.FirstOrDefault();
        }

        public GOODS_UNKIZ_AGREED LoadGoodsUnKizAgreed(long idGoods)
        {
            var entities = LoadGoodsUnKizAgreedList(idGoods);
            return entities.FirstOrDefault();
        }



    }
}
