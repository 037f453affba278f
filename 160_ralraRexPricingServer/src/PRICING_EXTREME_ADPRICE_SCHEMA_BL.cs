/*
 * Server logic for extreme adprice schemas. It only exposes its DALC through mainDALC for the base
 * class.
 */
using ralraRex.Common;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;

namespace ralraRex.Pricing.Server
{
	public class PRICING_EXTREME_ADPRICE_SCHEMA_BL : BusinessLogicBase
	{
		public override DALCBase mainDALC
		{
			get
			{
				return this.dalc;
			}
		}
		private PRICING_EXTREME_ADPRICE_SCHEMA_DALC dalc = new PRICING_EXTREME_ADPRICE_SCHEMA_DALC();
    }
}
