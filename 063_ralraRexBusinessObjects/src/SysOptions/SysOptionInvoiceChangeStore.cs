/*
 * Adds no members to SysOptionStoreTypesBase and inherits its Enabled flag and store type list.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.BusinessObjects.SysOptions
{
	[Serializable]
	[XmlRoot("XML")]
	public class SysOptionInvoiceChangeStore : SysOptionStoreTypesBase
	{
		public SysOptionInvoiceChangeStore()
		{
		}
	}
}
