/*
 * Holds an on/off flag, an Int32 interval and a list of store type Guids, read and written by
 * XmlSerializer under the type name XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.BusinessObjects
{
	[XmlType("XML")]
	public class SysOptionKizAutoPosting
	{
		public SysOptionKizAutoPosting()
		{
			StoreTypeList = new List<Guid>();
		}
		[XmlElement("Enabled")]
		public Boolean Enabled { get; set; }
		[XmlElement("Interval")]
		public Int32 Interval { get; set; }
		[XmlArray("StoreTypeList"), XmlArrayItem("StoreType")]
		public List<Guid> StoreTypeList { get; set; }
	}
}
