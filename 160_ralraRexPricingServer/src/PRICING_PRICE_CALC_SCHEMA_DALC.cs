/*
 * Data access class that binds the calculation schema type to its table of the same name and maps
 * rows with GoodMapper.
 */
using ralraRex.Common;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;

namespace ralraRex.Pricing.Server
{
    public class PRICING_PRICE_CALC_SCHEMA_DALC : DALCBase
    {
        public PRICING_PRICE_CALC_SCHEMA_DALC()
            : base(typeof(PRICING_PRICE_CALC_SCHEMA),
                   "PRICING_PRICE_CALC_SCHEMA")
        {
            mapper = new GoodMapper();
        }
    }
}
