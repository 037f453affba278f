/*
 * Holds a single Int32 Timespan element serialized by XmlSerializer.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.BusinessObjects
{
	[XmlType("XML")]
	public class SysOptionKizCertExpiration
	{
		[XmlElement("Timespan")]
		public Int32 Timespan { get; set; }
	}
}
