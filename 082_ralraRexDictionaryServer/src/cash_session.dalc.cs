/*
 * Data access for CASH_SESSION with no members of its own. Everything comes from DALCBase, set up
 * with the CASH_SESSION type and the names CASH_SESSION and MV_CASH_SESSION.
 */
using System.Collections.Generic;
using ralraRex.Common;
using System.Data.SqlClient;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    public class CASH_SESSION_DALC : DALCBase
    {
        public CASH_SESSION_DALC()
            : base(typeof(CASH_SESSION), "CASH_SESSION", "MV_CASH_SESSION")
        {
        }
    }
}
