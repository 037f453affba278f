/*
 * Runs a stored procedure through DataService_BL and maps its first result table into a list of
 * Constant objects.
 */
using System.Collections.Generic;
using ralraRex.MetaData.Server;
using ralraRex.CommonEx.Core;

namespace ralraRex.Client.Core.Constants
{
    public class Constant_Bl
    {
        DataService_BL bl = new DataService_BL();

        private readonly SqlLoader<Constant> loaderConstant = new SqlLoader<Constant>();

        public List<Constant> LoadConstants()
        {
            List<Constant> list = new List<Constant>();
            var ds=bl.Execute("USP_LOAD_CONSTANTS");
            // With no table or no rows, the empty list is returned rather than null.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                list = loaderConstant.GetList(ds.Tables[0]);
            }
            return list;
        }
    }
}
