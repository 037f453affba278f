/*
 * Finds farm records that match a goods name and a mask, and returns them as FARM_PATTERN items.
 * ListFarm first splits the goods name and normalises the mask. It then runs the search procedure
 * on its own connection and maps the first result table through the loader.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Common;
using ralraRex.Common.ConfigSystem;

namespace ralraRex.Dictionary.Client
{
    public class FARM_PATTERN_BL : ServerComponent
    {
        private DataService_BL dataService;
        private SqlLoader<FARM_PATTERN> loader;

        public FARM_PATTERN_BL()
            : base()
        {
            dataService = new DataService_BL();
            loader = new SqlLoader<FARM_PATTERN>(dataService);
        }

        public List<FARM_PATTERN> ListFarm(string goods_name, string mask)
        {
            string start_expr = goods_name;
            string pattern = "";
            // The name is split at its first space. For example, "ABC 10 MG" gives start_expr
            // "ABC%" and pattern "10 MG". A name without a space is passed whole, without a
            // percent sign, and the pattern stays empty. A null goods_name throws here.
            int idx = goods_name.IndexOf(" ");
            if (idx > -1)
            {
                start_expr = goods_name.Substring(0, idx) + "%";
                pattern = goods_name.Remove(0, idx + 1);
            }

            // A percent sign is added only when the mask lacks one, so "AB" becomes "AB%" and
            // "AB%" stays as it is. A null mask throws.
            if (!mask.EndsWith("%"))
                mask += "%";

            using (SqlConnection cn = new SqlConnection(Configuration.ConnectionString))
            {
                cn.Open();
                using (SqlCommandEx sqlCommand = new SqlCommandEx("USP_FARM_PATTERN_FIND", cn))
                {
                    sqlCommand.AddParameterIn("@START_EXPR", SqlDbType.VarChar, Utils.SqlString(start_expr));
                    sqlCommand.AddParameterIn("@MASK", SqlDbType.VarChar, Utils.SqlString(mask));
                    sqlCommand.AddParameterIn("@PATTERN", SqlDbType.VarChar, Utils.SqlString(pattern));
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand.SqlCommand);
                    DataSet dataSet = new DataSet();
                    adapter.Fill(dataSet);
                    return loader.GetList(dataSet.Tables[0]);
                }
            }
        }
    }
}
