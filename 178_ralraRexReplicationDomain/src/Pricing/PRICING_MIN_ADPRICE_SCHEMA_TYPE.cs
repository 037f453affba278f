/*
 * Replication record for a min ADPRICE schema type: name, description and global GUID.
 */
using System;

namespace ralraRex.Replication.Domain.Pricing
{
	public class PRICING_MIN_ADPRICE_SCHEMA_TYPE : IBaseRepl2Entity
	{
		public string NAME { get; set; }
		public string DESCRIPTION { get; set; }
		public Guid ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE_GLOBAL { get; set; }
	}
}
