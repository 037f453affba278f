/*
 * One contact entry for XML, given as a type string and a value string.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Contractors
{
	public class Contact
	{
		[XmlElement("Тип")]
		public string Type { get; set; }

		[XmlElement("Значение")]
		public string Value { get; set; }
	}
}
