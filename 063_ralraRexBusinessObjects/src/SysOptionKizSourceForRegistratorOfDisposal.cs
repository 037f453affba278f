/*
 * Holds an on/off flag and a list of store Guids; the constructor creates the list empty so
 * callers can add without a null check.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.BusinessObjects
{
	[XmlType("XML")]
	public class SysOptionKizSourceForRegistratorOfDisposal
	{
		public SysOptionKizSourceForRegistratorOfDisposal()
		{
			StoreList = new List<Guid>();
		}
		[XmlElement("Enabled")]
		public Boolean Enabled { get; set; }
		[XmlArray("StoreList"), XmlArrayItem("Store")]
		public List<Guid> StoreList { get; set; }
	}
}
