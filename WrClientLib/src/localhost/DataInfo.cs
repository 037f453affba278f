using System;
using System.Xml.Serialization;

namespace WrClientLib.localhost
{
	/// <summary>
	/// A packet of a table's rows that RepService.ExportData returns. Its fields are the service's
	/// contract; none of them is read by the code that calls the service here.
	/// </summary>
	[Serializable]
	[XmlType(Namespace = RepService.ServiceNamespace)]
	public class DataInfo
	{
	}
}
