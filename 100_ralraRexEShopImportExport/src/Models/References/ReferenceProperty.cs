/*
 * Defines one property of a reference book: its id, its name and the type of its values.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.References
{
    public class ReferenceProperty
    {
        [XmlElement("Ид")]
        public string Id { get; set; }
        [XmlElement("Наименование")]
        public string Name { get; set; }
        [XmlElement("ТипЗначений")]
        public string ValueType { get; set; }
    }
}
