/*
 * Maps an address to XML: a text representation, a comment and one address field stored as a
 * type/value pair.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Contractors
{
    public class Address
    {
        [XmlElement("Представление")]
        public string View { get; set; }

        [XmlElement("Комментарий")]
        public string Comment { get; set; }

        [XmlElement("АдресноеПоле")]
        public TypeValuePair AddressField { get; set; }
    }
}
