/*
 * Replication record for one entry of a round schema: optional low and high limits, round method
 * and precision codes, a scaling flag, priority, condition method, and GUIDs for itself and its
 * schema.
 */
using System;

namespace ralraRex.Replication.Domain.Pricing
{
	public class PRICING_ROUND_SCALE : IBaseRepl2Entity
	{
		public float? HIGH_LIMIT { get; set; }
		public float? LOW_LIMIT { get; set; }
		public string CODE_PRICING_ROUND_METHOD { get; set; }
		public string CODE_PRICING_ROUND_PRECISION { get; set; }
		public Guid ID_PRICING_ROUND_SCHEMA_GLOBAL { get; set; }
		public bool? ROUND_SCALING { get; set; }
		public int? PRIORITY { get; set; }
		public string CONDITION_METHOD { get; set; }
		public Guid ID_PRICING_ROUND_SCALE_GLOBAL { get; set; }
	}
}
