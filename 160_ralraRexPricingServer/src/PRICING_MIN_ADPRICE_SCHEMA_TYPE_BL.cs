/*
 * Server logic for min adprice schema types. It exposes its DALC and copies one type's data to
 * another id through a stored procedure.
 */
using ralraRex.Common;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;

namespace ralraRex.Pricing.Server
{
	public class PRICING_MIN_ADPRICE_SCHEMA_TYPE_BL : BusinessLogicBase
	{
		public override DALCBase mainDALC
		{
			get
			{
				return this.dalc;
			}
		}
		public void Copy(long originalId, long newId)
		{
			var dataService = new DataService_BL();
			// The ids are written into the EXEC text, original first and new second.
			dataService.Execute(string.Format("EXEC USP_PRICING_MIN_ADPRICE_SCHEMA_TYPE_COPY {0}, {1}", originalId, newId));
		}

		private PRICING_MIN_ADPRICE_SCHEMA_TYPE_DALC dalc = new PRICING_MIN_ADPRICE_SCHEMA_TYPE_DALC();
    }
}
