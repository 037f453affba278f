/*
 * Replication record for a pricing condition holding a parameter GUID, a compare type string and a
 * numeric or reference value; five nullable GUIDs can attach it to an ADPRICE scale, extreme
 * ADPRICE schema, price calc schema, round scale or min ADPRICE schema.
 */
using System;

namespace ralraRex.Replication.Domain.Pricing
{
	public class PRICING_CONDITION : IBaseRepl2Entity
	{
		public Guid ID_PRICING_CONDITION_PARAM_GLOBAL { get; set; }
		public string COMPARE_TYPE { get; set; }
		public float? PARAM_VALUE { get; set; }
		public Guid? ID_PRICING_ADPRICE_SCALE_GLOBAL { get; set; }
		public Guid? ID_PRICING_EXTREME_ADPRICE_SCHEMA_GLOBAL { get; set; }
		public Guid? ID_PRICING_PRICE_CALC_SCHEMA_GLOBAL { get; set; }
		public string TEXT { get; set; }
		public string PARAM_VALUE_REF { get; set; }
		public Guid? ID_PRICING_ROUND_SCALE_GLOBAL { get; set; }
		public Guid? ID_PRICING_MIN_ADPRICE_SCHEMA_GLOBAL { get; set; }
		public Guid ID_PRICING_CONDITION_GLOBAL { get; set; }
	}
}
