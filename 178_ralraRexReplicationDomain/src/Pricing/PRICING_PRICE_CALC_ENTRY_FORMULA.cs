/*
 * Replication record for one named formula entry of a price calc schema, holding the formula text,
 * back reference strings, optional constant and visible flags, and GUIDs for itself and its
 * schema.
 */
using System;

namespace ralraRex.Replication.Domain.Pricing
{
	public class PRICING_PRICE_CALC_ENTRY_FORMULA : IBaseRepl2Entity
	{
		public string DESCRIPTION { get; set; }
		public string FORMULA { get; set; }
		public Guid ID_PRICING_PRICE_CALC_SCHEMA_GLOBAL { get; set; }
		public string NAME { get; set; }
		public bool? ISCONST { get; set; }
		public string BACKREF { get; set; }
		public string BACKREFFORMULA { get; set; }
		public bool? VISIBLE { get; set; }
		public Guid ID_PRICING_PRICE_CALC_ENTRY_FORMULA_GLOBAL { get; set; }
	}
}
