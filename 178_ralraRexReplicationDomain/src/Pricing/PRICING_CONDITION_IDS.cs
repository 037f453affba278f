/*
 * Replication record attaching an id string and a name to a pricing condition, referenced by its
 * global GUID.
 */
using System;

namespace ralraRex.Replication.Domain.Pricing
{
	public class PRICING_CONDITION_IDS : IBaseRepl2Entity
	{
		public Guid ID_PRICING_CONDITION_GLOBAL { get; set; }
		public string ID { get; set; }
		public string NAME { get; set; }
		public Guid ID_PRICING_CONDITION_IDS { get; set; }
	}
}
