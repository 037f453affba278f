/*
 * Binds PRICING_PRICING_MODEL objects to the table of the same name through DALCBase and a
 * GoodMapper, and loads one by its ID_PRICING_PRICING_MODEL key.
 */
using ralraRex.Common;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.Common.Params;

namespace ralraRex.Pricing.Server
{
	public class PRICING_PRICING_MODEL_DALC : DALCBase
	{
		public PRICING_PRICING_MODEL_DALC()
			: base(typeof(PRICING_PRICING_MODEL), "PRICING_PRICING_MODEL")
		{
			mapper = new GoodMapper();
		}

		public PRICING_PRICING_MODEL Load(long id)
		{
			return (PRICING_PRICING_MODEL)GetObject(
				new ParamSet("ID_PRICING_PRICING_MODEL", id), false);
		}
	}
}
