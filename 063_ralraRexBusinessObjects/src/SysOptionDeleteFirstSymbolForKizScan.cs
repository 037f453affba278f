/*
 * Holds an on/off flag and a text value that XmlSerializer writes as Enabled and Text elements
 * under the type name XML.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.BusinessObjects
{
	[XmlType("XML")]
	public class SysOptionDeleteFirstSymbolForKizScan
	{
		public SysOptionDeleteFirstSymbolForKizScan()
		{
		}

		[XmlElement("Enabled")]
		public Boolean Enabled { get; set; }

		[XmlElement("Text")]
		public String Text { get; set; }
	}
}
