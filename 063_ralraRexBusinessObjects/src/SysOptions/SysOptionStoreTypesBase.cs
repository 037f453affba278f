/*
 * Base for options made of an Enabled flag and a store type Guid list; the constructor creates the
 * list empty before any deserialization fills it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.BusinessObjects.SysOptions
{
	[XmlRoot("XML")]
	public class SysOptionStoreTypesBase
	{
		public SysOptionStoreTypesBase()
		{
			StoreTypeList = new List<Guid>();
		}

		[XmlElement("Enabled")]
		public Boolean Enabled { get; set; }

		[XmlArray("StoreTypeList"), XmlArrayItem("StoreType")]
		public List<Guid> StoreTypeList { get; set; }
	}
}
