/*
 * Generic type/value pair, serialized as the XML elements Тип and Значение.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models
{
    public class TypeValuePair
    {
        [XmlElement("Тип")]
        public string Type { get; set; }

        [XmlElement("Значение")]
        public string Value { get; set; }
    }
}
