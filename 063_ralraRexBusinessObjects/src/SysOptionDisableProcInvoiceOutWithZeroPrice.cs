/*
 * Stores an on/off flag with a list of store type Guids, serialized by XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace ralraRex.BusinessObjects
{
	[XmlType("XML")]
	public class SysOptionDisableProcInvoiceOutWithZeroPrice
	{
		private Boolean enabled;
		
		public SysOptionDisableProcInvoiceOutWithZeroPrice()
		{
			StoreTypeList = new List<Guid>();
		}

		[XmlElement("Enabled")]
		public String EnabledSerialize
		{
			get
			{
				// Written as 1 or 0 and read back through XmlConvert.ToBoolean, which also accepts
				// true and false and throws FormatException on other text.
				return enabled ? "1" : "0";
			}
			set
			{
				Enabled = XmlConvert.ToBoolean(value);
			}
		}

		[XmlIgnore]
		public Boolean Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}
		[XmlArray("StoreTypeList"), XmlArrayItem("StoreType")]
		public List<Guid> StoreTypeList { get; set; }
	}
}
