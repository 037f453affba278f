/*
 * Finds EGK pattern rows for a goods name. The name is split into a leading word and a remainder,
 * which are passed as parameters to USP_EGK_PATTERN_FIND on a fresh connection, and the first
 * result table is mapped through SqlLoader.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Common;

namespace ralraRex.Dictionary.Client
{
    public class EGK_PATTERN_BL : ServerComponent
    {
        DataService_BL dataService;
        SqlLoader<EGK_PATTERN> loader;
        public EGK_PATTERN_BL()
        {
            dataService = new DataService_BL();
            loader = new SqlLoader<EGK_PATTERN>(dataService);
        }

        public List<EGK_PATTERN> ListEgk(string goodsName, string mask)
        {
            string startExpr = goodsName;
            string pattern = "";
            // Only the first space splits the name: "Aspirin Cardio 100" gives start expression
            // "Aspirin%" and pattern "Cardio 100". A name with no space is passed whole with an
            // empty pattern. A null name or mask throws.
            int i = goodsName.IndexOf(" ");
            if (i > -1)
            {
                startExpr = goodsName.Substring(0, i) + "%";
                pattern = goodsName.Remove(0, i + 1);
            }
            // The mask always becomes a prefix match: "AB" turns into "AB%", while "AB%" is kept
            // as is.
            if (!mask.EndsWith("%"))
            {
                mask += "%";
            }
            using (SqlConnection sqlConn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                sqlConn.Open();
                using (SqlCommandEx cmd = new SqlCommandEx("USP_EGK_PATTERN_FIND", sqlConn))
                {
                    cmd.AddParameterIn("@START_EXPR", System.Data.SqlDbType.VarChar, Utils.SqlString(startExpr));
                    cmd.AddParameterIn("@MASK", System.Data.SqlDbType.VarChar, Utils.SqlString(mask));
                    cmd.AddParameterIn("@PATTERN", System.Data.SqlDbType.VarChar, Utils.SqlString(pattern));
                    cmd.CommandType = CommandType.StoredProcedure;

                    DataSet ds = new DataSet();
                    SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand);
                    // The connection is already open, so Fill uses it and leaves it to the using
                    // block to close.
                    da.Fill(ds);
                    return loader.GetList(ds.Tables[0]);
                }
            }
        }

    }
}
