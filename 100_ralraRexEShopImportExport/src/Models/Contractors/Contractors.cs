/*
 * Contractor list for XML, where an attribute marks change-only content and each contractor is a
 * repeated Контрагент element without a wrapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Contractors
{
	public class Contractors
	{
		[XmlAttribute("СодержитТолькоИзменения")]
		public bool IsOnlyChanges { get; set; }

		[XmlElement("Контрагент")]
		public List<Contractor> ContractorList { get; set; }
	}
}
