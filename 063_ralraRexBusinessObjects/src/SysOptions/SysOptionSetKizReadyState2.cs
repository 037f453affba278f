/*
 * Holds two flags and two Guid lists serialized under the type name KizReadyState; no constructor
 * creates the lists.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.BusinessObjects.SysOptions
{
	[Serializable]
	[XmlType("KizReadyState")]
	public class SysOptionSetKizReadyState2
	{
		[XmlElement("BeforeCompletedSuccessfully")]
		public Boolean BeforeCompletedSuccessfully { get; set; }

		[XmlElement("UseDateEnterCirculation")]
		public Boolean UseDateEnterCirculation { get; set; }

		/// <summary>
		/// XmlElement on a list writes one StoreType element per Guid with no wrapping element.
		/// </summary>
		[XmlElement("StoreType")]
		public List<Guid> StoreTypes { get; set; }

		[XmlElement("KizErr702")]
		public List<Guid> KizErr702 { get; set; }
	}
}
