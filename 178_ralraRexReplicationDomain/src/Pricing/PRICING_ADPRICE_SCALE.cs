/*
 * Replication record for one entry of an ADPRICE scale: optional priority and percent values, a
 * condition method string, a supplier flag and GUIDs for itself and its scale type.
 */
using System;

namespace ralraRex.Replication.Domain.Pricing
{
	public class PRICING_ADPRICE_SCALE : IBaseRepl2Entity
	{
		public int? PRIORITY { get; set; }
		public float? ADPRICE_PERCENT { get; set; }
		public Guid ID_PRICING_ADPRICE_SCALE_TYPE_GLOBAL { get; set; }
		public string CONDITION_METHOD { get; set; }
		public Guid ID_PRICING_ADPRICE_SCALE_GLOBAL { get; set; }
		public float? MAX_PERCENT { get; set; }
		public bool INCLUDE_SUPPLIER_ADPRICE { get; set; }
		public float? MIN_PERCENT { get; set; }
	}
}
