/*
 * Replication record for a price calc schema type with name, description, its own GUID and an
 * optional default schema GUID.
 */
using System;

namespace ralraRex.Replication.Domain.Pricing
{
	public class PRICING_PRICE_CALC_SCHEMA_TYPE : IBaseRepl2Entity
	{
		public Guid? ID_PRICING_PRICE_CALC_SCHEMA_DEFAULT_GLOBAL { get; set; }
		public string NAME { get; set; }
		public string DESCRIPTION { get; set; }
		public Guid ID_PRICING_PRICE_CALC_SCHEMA_TYPE_GLOBAL { get; set; }
	}
}
