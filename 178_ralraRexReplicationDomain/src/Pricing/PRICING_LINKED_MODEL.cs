/*
 * Replication record pairing a pricing model with a linked model by global GUIDs.
 */
using System;

namespace ralraRex.Replication.Domain.Pricing
{
	public class PRICING_LINKED_MODEL : IBaseRepl2Entity
	{
		public Guid ID_PRICING_PRICING_MODEL_GLOBAL { get; set; }
		public Guid ID_LINKED_MODEL_GLOBAL { get; set; }
	}
}
