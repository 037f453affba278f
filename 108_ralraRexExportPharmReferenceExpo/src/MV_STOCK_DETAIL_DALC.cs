/*
 * DALC binding the MV_STOCK_DETAIL business object to MV_EGK_STOCK_DETAIL, using the same name for
 * both base arguments, with a GoodMapper.
 */
using System.Data.SqlClient;
using ralraRex.Common;
using ralraRex.Export.PharmReferenceExport.BusinessObjects;

namespace ralraRex.Export.PharmReferenceExport.BusinessLogic
{
    public class MV_STOCK_DETAIL_DALC : ralraRex.Common.DALCBase
    {
        public MV_STOCK_DETAIL_DALC()
            : base(typeof(MV_STOCK_DETAIL), "MV_EGK_STOCK_DETAIL", "MV_EGK_STOCK_DETAIL")
        {
            mapper = new ralraRex.Common.DALCBase.GoodMapper();
        }
    }
}
