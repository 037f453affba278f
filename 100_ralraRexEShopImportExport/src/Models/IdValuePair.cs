/*
 * Holds an id and a value serialized as two sibling XML child elements.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models
{
    public class IdValuePair
    {
        [XmlElement("Ид")]
        public string Id { get; set; }
        [XmlElement("Значение")]
        public string Value { get; set; }
    }
}
