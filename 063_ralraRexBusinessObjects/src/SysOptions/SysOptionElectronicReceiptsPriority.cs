/*
 * Holds a single Enabled flag that XmlSerializer writes as an element under the type name XML.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.BusinessObjects.SysOptions
{
	[XmlType("XML")]
	public class SysOptionElectronicReceiptsPriority
	{
		public SysOptionElectronicReceiptsPriority()
		{
		}

		[XmlElement("Enabled")]
		public Boolean Enabled { get; set; }
	}
}
