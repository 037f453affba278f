/*
 * Generic XML root that wraps any payload type T in the commerceml_2 namespace, with schema
 * version and formation date as attributes.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models
{
    [XmlRoot("КоммерческаяИнформация", Namespace = "urn:1C.ru:commerceml_2")]
    public class Header<T>
    {
        [XmlAttribute("ВерсияСхемы")]
        public string SchemaVersion { get; set; }
        [XmlAttribute("ДатаФормирования")]
        public string FormationDate { get; set; }
        /// <summary>
        /// Whatever type closes T is serialized under this one element name, so T's own XmlRoot, if
        /// any, does not apply here.
        /// </summary>
        [XmlElement("ПакетПредложений")]
        public T Package { get; set; }
    }
}
