/*
 * Country with a numeric id and a name, mapped to the Ид and Наименование elements.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Dictionaries.Catalog
{
	public class Country
	{
		[XmlElement("Ид")]
		public long Id { get; set; }

		[XmlElement("Наименование")]
		public string Name { get; set; }
	}
}
