/*
 * Data access object for the PRICING_EXTREME_ADPRICE_SCHEMA_TYPE table and type, mapping rows with
 * GoodMapper.
 */
using ralraRex.Common;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.Pricing.Server
{
	public class PRICING_EXTREME_ADPRICE_SCHEMA_TYPE_DALC : DALCBase
	{
		public PRICING_EXTREME_ADPRICE_SCHEMA_TYPE_DALC() : base(typeof(PRICING_EXTREME_ADPRICE_SCHEMA_TYPE), "PRICING_EXTREME_ADPRICE_SCHEMA_TYPE")
		{
			mapper = new GoodMapper();
		}
    }
}
