/*
 * Data access object for PRICING_PRICING_MODEL that passes the same name twice to the base
 * constructor and maps rows with GoodMapper.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

using ralraRex.Common;
using ralraRex.MetaData.Server;

using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Pricing.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    public class PRICING_PRICING_MODEL_DALC : DALCBase
    {
        public PRICING_PRICING_MODEL_DALC()
            : base(typeof(PRICING_PRICING_MODEL), "PRICING_PRICING_MODEL", "PRICING_PRICING_MODEL")
        {
            mapper = new GoodMapper();
        }
    }
}
