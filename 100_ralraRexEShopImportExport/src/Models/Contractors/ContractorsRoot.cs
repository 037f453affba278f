/*
 * Root КоммерческаяИнформация element in the urn:1C.ru:commerceml_2 namespace for contractor
 * exchange, with the schema version and formation date as string attributes.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Contractors
{
	[XmlRoot("КоммерческаяИнформация", Namespace = "urn:1C.ru:commerceml_2")]
	public class ContractorsRoot
	{
		[XmlAttribute("ВерсияСхемы")]
		public string SchemaVersion { get; set; }

		[XmlAttribute("ДатаФормирования")]
		public string FormationDate { get; set; }

		[XmlElement("Контрагенты")]
		public Contractors Contractors { get; set; }
	}
}
