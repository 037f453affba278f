/*
 * Lists plugin records by calling the stored procedure USP_PLUGIN_LIST directly and wrapping each
 * returned row in a PLUGIN. PLUGIN_BL only forwards List to its PLUGIN_DALC, which is also its
 * mainDALC.
 */
using System.Collections.Generic;
using System.Collections;
using ralraRex.Common;
using ralraRex.Common.ContextBound;
using ralraRex.Common.Params;
using ralraRex.Interfaces;
using ralraRex.BusinessObjects;
using ralraRex.Common.ConfigSystem;
using System.Data.SqlClient;
using System.Data;

namespace ralraRex.Server.Core
{
    [DisplayNameEx("Плагин")]
    [BLCategory(@"Справочники\Системные")]
    public class PLUGIN_BL : BusinessLogicBase, IPLUGIN_BL
    {
        private PLUGIN_DALC dalc = new PLUGIN_DALC();

        #region IPLUGIN_BL Members

        public ArrayList List()
        {
            return dalc.List();
        }

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        #endregion
    }

    public class PLUGIN_DALC : DALCBase
    {
        public PLUGIN_DALC()
            : base(typeof(PLUGIN))
        {
        }

        public ArrayList List()
        {
            // The using block disposes the connection, and so closes it, even when Fill or a
            // PLUGIN constructor throws.
            using (SqlConnection con = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                con.Open();
                SqlCommand cmd = new SqlCommand("USP_PLUGIN_LIST", con);
                cmd.CommandType = CommandType.StoredProcedure;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataSet ds = new DataSet();
                da.Fill(ds);
                ArrayList list = new ArrayList();
                // Only the first result set is read, and a procedure that returns none makes
                // Tables[0] throw. The rows keep the order in which the procedure returned them.
                foreach (DataRow row in ds.Tables[0].Rows) {
                    PLUGIN plugin = new PLUGIN(row);
                    list.Add(plugin);
                }
                return list as ArrayList;
            }

        }
    }
}
