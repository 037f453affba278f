/*
 * Loads one STU_OST record by id by running USP_STU_OST_LOAD2 and mapping the first returned table
 * through a SqlLoader bound to a new DataService_BL.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Data;

using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;

#endregion 

namespace ralraRex.Inventory.Client.InventoryVed
{
    public class STU_OST_BL
    {
        #region Methods

        public STU_OST LoadStu(long id_stu_ost)
        {
            DataService_BL bl = new DataService_BL();

            SqlLoader<STU_OST> sqlLoader = new SqlLoader<STU_OST>((IDataService)bl);

            string sqlCode = string.Format(@"EXEC USP_STU_OST_LOAD2 {0}", id_stu_ost);

            DataSet result = bl.Execute(sqlCode);

            // Returns null when the procedure yields no table or no rows, so callers must check
            // for null; if several rows come back, only the first is returned.
            if (result == null || result.Tables.Count < 1 || result.Tables[0].Rows.Count < 1)
            {
                return null;
            }

            List<STU_OST> stu = sqlLoader.GetList(result.Tables[0]);

            return stu[0];
        }

        #endregion
    }
}
