/*
 * Replication record for a pricing model. It links by GUID to a round schema, an ADPRICE scale
 * type and an extreme ADPRICE schema type, any of which may be null, and to a price calc schema
 * type and a min ADPRICE schema type, which may not. Most flags are nullable bools, while
 * PRICE_TYPE is a plain bool and PRICE_SELECT_RULE a plain int. Percent settings are non-nullable
 * floats, and the range bounds and revaluation limit are nullable decimals.
 */
using System;

namespace ralraRex.Replication.Domain.Pricing
{
	public class PRICING_PRICING_MODEL : IBaseRepl2Entity
	{
		public string NAME { get; set; }
		public string DESCRIPTION { get; set; }
		public bool? USE_LAST_PRICE { get; set; }
		public float EXTREME_PRICE_DELTA { get; set; }
		public float ADPRICE_PERCENT_DF { get; set; }
		public float ADPRICE_PERCENT_DF_ZHNVLS { get; set; }
		public float MAX_ADPICE_PERCENT_DF { get; set; }
		public float MAX_ADPICE_PERCENT_DF_ZHNVLS { get; set; }
		public bool? CALC_SUPPLIER_PRICE_FROM_SUM { get; set; }
		public bool? INCLUDE_SUPPLIER_NDS { get; set; }
		public bool? USE_RETAIL_NDS { get; set; }
		public Guid? ID_PRICING_ROUND_SCHEMA_GLOBAL { get; set; }
		public Guid? ID_PRICING_ADPRICE_SCALE_TYPE_GLOBAL { get; set; }
		public Guid? ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE_GLOBAL { get; set; }
		public bool PRICE_TYPE { get; set; }
		public Guid ID_PRICING_PRICE_CALC_SCHEMA_TYPE_GLOBAL { get; set; }
		public Guid ID_PRICING_PRICING_MODEL_GLOBAL { get; set; }
		public bool? USE_AP { get; set; }
		public bool? EXTREME_ADPRICE_INCLUDE_SUPPLIER_ADPRICE { get; set; }
		public string TAB_ORDER { get; set; }
		public DateTime? DATE_DELETED { get; set; }
		public bool? USE_LAST_PRICE_RANGE { get; set; }
		/// <summary>
		/// LAST_PRICE_RANGE_FROM and LAST_PRICE_RANGE_TO are separate nullable values, and this
		/// class sets no order between them; the supplier range below works the same way.
		/// </summary>
		public decimal? LAST_PRICE_RANGE_FROM { get; set; }
		public decimal? LAST_PRICE_RANGE_TO { get; set; }
		public bool? ALLOW_REVALUATE_BELOW_APMINADPRICE { get; set; }
		public bool? ALLOW_REVALUATE_ABOVE_APMAXADPRICE { get; set; }
		public bool? DENY_REVALUATE_BELOW_MINADPRICE { get; set; }
		public decimal? REVALUATION_MINADPRICE { get; set; }
		public DateTime? DATE_MODIFIED { get; set; }
		public Guid ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE_GLOBAL { get; set; }
		public bool? USE_LAST_PRICE_SUP_RANGE { get; set; }
		public decimal? LAST_PRICE_SUP_RANGE_FROM { get; set; }
		public decimal? LAST_PRICE_SUP_RANGE_TO { get; set; }
		public int PRICE_SELECT_RULE { get; set; }
	}
}
