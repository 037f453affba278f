/*
 * Replication record for a min ADPRICE schema entry: optional percent, condition method, and GUIDs
 * for itself and its type.
 */
using System;

namespace ralraRex.Replication.Domain.Pricing
{
	public class PRICING_MIN_ADPRICE_SCHEMA : IBaseRepl2Entity
	{
		public float? PERCENT { get; set; }
		public Guid ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE_GLOBAL { get; set; }
		public string CONDITION_METHOD { get; set; }
		public Guid ID_PRICING_MIN_ADPRICE_SCHEMA_GLOBAL { get; set; }
	}
}
