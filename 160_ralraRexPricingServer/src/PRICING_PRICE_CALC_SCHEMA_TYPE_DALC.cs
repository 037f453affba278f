/*
 * Data access class that binds the schema type entity to its table of the same name and maps rows
 * with GoodMapper.
 */
using ralraRex.Common;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;

namespace ralraRex.Pricing.Server
{
    public class PRICING_PRICE_CALC_SCHEMA_TYPE_DALC : DALCBase
    {
        public PRICING_PRICE_CALC_SCHEMA_TYPE_DALC()
            :base(typeof(PRICING_PRICE_CALC_SCHEMA_TYPE),
                  "PRICING_PRICE_CALC_SCHEMA_TYPE")
        {
            mapper = new GoodMapper();
        }
    }
}
