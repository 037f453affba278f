/*
 * Replication record describing a condition parameter: name, description, type string, and the
 * table and field names it refers to.
 */
using System;

namespace ralraRex.Replication.Domain.Pricing
{
	public class PRICING_CONDITION_PARAM : IBaseRepl2Entity
	{
		public string NAME { get; set; }
		public string DESCRIPTION { get; set; }
		public string PARAM_TYPE { get; set; }
		public string TABLE_NAME { get; set; }
		public string FIELD_NAME { get; set; }
		public Guid ID_PRICING_CONDITION_PARAM_GLOBAL { get; set; }
	}
}
