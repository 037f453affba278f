/*
 * Data access class that binds the entry formula type to the table of the same name and maps rows
 * with GoodMapper.
 */
using ralraRex.Common;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;

namespace ralraRex.Pricing.Server
{
    public class PRICING_PRICE_CALC_ENTRY_FORMULA_DALC : DALCBase
    {
        public PRICING_PRICE_CALC_ENTRY_FORMULA_DALC()
            : base(typeof(PRICING_PRICE_CALC_ENTRY_FORMULA),
                   "PRICING_PRICE_CALC_ENTRY_FORMULA")
        {
            mapper = new GoodMapper();
        }
    }
}
