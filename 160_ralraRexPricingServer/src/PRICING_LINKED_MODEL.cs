/*
 * Serializable record holding its own id, a pricing model id and a linked model id.
 */
using System;

namespace ralraRex.Pricing.Server
{
	[Serializable]
	public class PRICING_LINKED_MODEL
	{
		public long ID_PRICING_LINKED_MODEL { get; set; }

		public long ID_PRICING_PRICING_MODEL { get; set; }

		public long ID_LINKED_MODEL { get; set; }
	}
}
