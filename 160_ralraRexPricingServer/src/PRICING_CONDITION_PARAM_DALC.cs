/*
 * Data access object for the PRICING_CONDITION_PARAM table and type, mapping rows with GoodMapper.
 */
using ralraRex.Common;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;

namespace ralraRex.Pricing.Server
{
    public class PRICING_CONDITION_PARAM_DALC : DALCBase
    {
        public PRICING_CONDITION_PARAM_DALC()
            : base(typeof(PRICING_CONDITION_PARAM), "PRICING_CONDITION_PARAM")
        {
            this.mapper = new GoodMapper();
        }
    }
}
