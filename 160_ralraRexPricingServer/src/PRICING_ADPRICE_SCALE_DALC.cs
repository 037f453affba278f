/*
 * Data access object for the PRICING_ADPRICE_SCALE table and type, mapping rows with GoodMapper.
 */
using ralraRex.Common;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.Pricing.Server
{
	public class PRICING_ADPRICE_SCALE_DALC : DALCBase
	{
		public PRICING_ADPRICE_SCALE_DALC() : base(typeof(PRICING_ADPRICE_SCALE), "PRICING_ADPRICE_SCALE")
		{
			mapper = new GoodMapper();
		}
    }
}
