/*
 * Replication record for a round schema: name, description and global GUID.
 */
using System;

namespace ralraRex.Replication.Domain.Pricing
{
	public class PRICING_ROUND_SCHEMA : IBaseRepl2Entity
	{
		public string NAME { get; set; }
		public string DESCRIPTION { get; set; }
		public Guid ID_PRICING_ROUND_SCHEMA_GLOBAL { get; set; }
	}
}
