/*
 * Replication record for an extreme ADPRICE schema type: name, description and global GUID.
 */
using System;

namespace ralraRex.Replication.Domain.Pricing
{
	public class PRICING_EXTREME_ADPRICE_SCHEMA_TYPE : IBaseRepl2Entity
	{
		public string NAME { get; set; }
		public string DESCRIPTION { get; set; }
		public Guid ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE_GLOBAL { get; set; }
	}
}
