/*
 * Replication record for an extreme ADPRICE schema entry: optional percent, condition method,
 * optional supplier flag, and GUIDs for itself and its type.
 */
using System;

namespace ralraRex.Replication.Domain.Pricing
{
	public class PRICING_EXTREME_ADPRICE_SCHEMA : IBaseRepl2Entity
	{
		public float? EXTREME_PERCENT { get; set; }
		public Guid ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE_GLOBAL { get; set; }
		public string CONDITION_METHOD { get; set; }
		public Guid ID_PRICING_EXTREME_ADPRICE_SCHEMA_GLOBAL { get; set; }
		public bool? INCLUDE_SUPPLIER_ADPRICE { get; set; }
	}
}
