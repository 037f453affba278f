/*
 * Holds an on/off flag and a store type Guid list for XmlSerializer; the list is created empty in
 * the constructor, not left null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.BusinessObjects.SysOptions
{
	[XmlType("XML")]
	public class SysOptionInvoiceProcZeroSupplierPrice
	{
		public SysOptionInvoiceProcZeroSupplierPrice()
		{
			StoreTypeList = new List<Guid>();
		}
		[XmlElement("Enabled")]
		public Boolean Enabled { get; set; }
		[XmlArray("StoreTypeList"), XmlArrayItem("StoreType")]
		public List<Guid> StoreTypeList { get; set; }
	}
}
