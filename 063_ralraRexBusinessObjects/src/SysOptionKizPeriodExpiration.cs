/*
 * Holds one Int32 Timespan element for XmlSerializer; it has no default beyond zero.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.BusinessObjects
{
	[XmlType("XML")]
	public class SysOptionKizPeriodExpiration
	{
		[XmlElement("Timespan")]
		public Int32 Timespan { get; set; }
	}
}
