/*
 * Binds one catalog property element for XmlSerializer, reading its Russian-named id and value
 * child elements.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Dictionaries.Catalog
{
    public class CatalogProperty
    {
        [XmlElement("Ид")]
        public string Id { get; set; }

        [XmlElement("Значение")]
        public string Value { get; set; }
    }
}
