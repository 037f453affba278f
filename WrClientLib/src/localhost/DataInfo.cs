using System;
using System.Xml.Serialization;

namespace WrClientLib.localhost
{
	/// <summary>
	/// A packet of a table's rows that RepService.ExportData returns: the rows (Data, the packed XML
	/// of a DataTable, see ReplicationHelper.Pack), their count and the row version of the last one.
	/// </summary>
	[Serializable]
	[XmlType(Namespace = RepService.ServiceNamespace)]
	public class DataInfo
	{
		public int Rows;

		public long LastRv;

		[XmlElement(DataType = "base64Binary")]
		public byte[] Data;
	}
}
