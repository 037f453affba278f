/*
 * Replication record for an ADPRICE scale type: name, description, global GUID, modification date
 * and optional deletion date.
 */
using System;

namespace ralraRex.Replication.Domain.Pricing
{
	public class PRICING_ADPRICE_SCALE_TYPE : IBaseRepl2Entity
	{
		public string NAME { get; set; }
		public string DESCRIPTION { get; set; }
		public Guid ID_PRICING_ADPRICE_SCALE_TYPE_GLOBAL { get; set; }
		public DateTime DATE_MODIFIED { get; set; }
		public DateTime? DATE_DELETED { get; set; }
	}
}
