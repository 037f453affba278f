/*
 * Data access class for GOODS records, built on DALCBase with the GOODS type and table name, and
 * using a LowerMapper as its mapper.
 */
using ralraRex.Common;
using ralraRex.Cheque.BusinessObjects;

namespace ralraRex.Cheque.Server
{
    public class GOODS_DALC : DALCBase
    {
        public GOODS_DALC() : base(typeof(GOODS), "GOODS")
        {
            mapper = new LowerMapper();
        }
    }
}
