/*
 * Root of a reference-books document in the commerceml_2 namespace. It holds the reference block
 * as a child element.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.References
{
    [XmlRoot("КоммерческаяИнформация", Namespace = "urn:1C.ru:commerceml_2")]
    public class ReferencesRoot
    {
        [XmlAttribute("ВерсияСхемы")]
        public string SchemaVersion { get; set; }
        [XmlAttribute("ДатаФормирования")]
        public string FormationDate { get; set; }
        /// <summary>
        /// Unlike the nested Reference types, the id here is an XML attribute, not an element.
        /// </summary>
        [XmlAttribute("Ид")]
        public string Id { get; set; }
        [XmlElement("ПользовательскиеСправочники")]
        public References ReferenceBlock { get; set; }
    }
}
