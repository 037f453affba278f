/*
 * XML form of a bank's details: correspondent account, name and BIK, all kept as strings.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Contractors
{
	public class Bank
	{
		[XmlElement("СчетКорреспондентский")]
		public string CorrespondentAccount { get; set; }

		[XmlElement("Наименование")]
		public string Name { get; set; }

		[XmlElement("БИК")]
		public string BIK { get; set; }
	}
}
