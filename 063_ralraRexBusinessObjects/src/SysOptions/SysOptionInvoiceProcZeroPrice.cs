/*
 * Holds an on/off flag and a list of store type Guids for XmlSerializer; the constructor creates
 * the list empty, so it is not null after construction.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.BusinessObjects.SysOptions
{
	[XmlType("XML")]
	public class SysOptionInvoiceProcZeroPrice
	{
		public SysOptionInvoiceProcZeroPrice()
		{
			StoreTypeList = new List<Guid>();
		}
		[XmlElement("Enabled")]
		public Boolean Enabled { get; set; }
		[XmlArray("StoreTypeList"), XmlArrayItem("StoreType")]
		public List<Guid> StoreTypeList { get; set; }
	}

}
