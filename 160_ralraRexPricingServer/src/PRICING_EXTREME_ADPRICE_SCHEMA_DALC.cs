/*
 * Data access object for the PRICING_EXTREME_ADPRICE_SCHEMA table and type, mapping rows with
 * GoodMapper.
 */
using ralraRex.Common;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.Pricing.Server
{
	public class PRICING_EXTREME_ADPRICE_SCHEMA_DALC : DALCBase
	{
		public PRICING_EXTREME_ADPRICE_SCHEMA_DALC() : base(typeof(PRICING_EXTREME_ADPRICE_SCHEMA), "PRICING_EXTREME_ADPRICE_SCHEMA")
		{
			mapper = new GoodMapper();
		}
    }
}
