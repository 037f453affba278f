/*
 * Data access object built on typeof(object) with no table name, using GoodMapper.
 */
using ralraRex.Common;

namespace ralraRex.Pricing.Server
{
	public class PRICING_COMPARE_TYPE_DALC : DALCBase
	{
        public PRICING_COMPARE_TYPE_DALC() : base(typeof(object))
		{
			mapper = new GoodMapper();
		}
    }
}
