/*
 * Replication record for a price calc schema: name, description, condition method, its own GUID
 * and an optional schema type GUID.
 */
using System;

namespace ralraRex.Replication.Domain.Pricing
{
	public class PRICING_PRICE_CALC_SCHEMA : IBaseRepl2Entity
	{
		public string NAME { get; set; }
		public string DESCRIPTION { get; set; }
		public string CONDITION_METHOD { get; set; }
		public Guid? ID_PRICING_PRICE_CALC_SCHEMA_TYPE_GLOBAL { get; set; }
		public Guid ID_PRICING_PRICE_CALC_SCHEMA_GLOBAL { get; set; }
	}
}
