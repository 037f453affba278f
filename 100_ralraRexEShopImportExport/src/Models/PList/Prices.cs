/*
 * Offer package whose offers carry prices. It shares its root element name with the other offer
 * packages.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.PList
{
    /// <summary>
    /// The root name alone does not identify the package kind, so the caller chooses the target
    /// class.
    /// </summary>
    [XmlRootAttribute("ПакетПредложений")]
    public class Prices
    {
        [XmlAttribute("СодержитТолькоИзменения")]
        public bool IsOnlyChanges { get; set; }

        [XmlElement("Ид")]
        public string Id { get; set; }

        [XmlElement("Наименование")]
        public string Name { get; set; }

        [XmlElement("ИдКаталога")]
        public string CatalogId { get; set; }
        
        [XmlElement("ИдКлассификатора")]
        public string ClassifierId { get; set; }

        [XmlArrayItem("Предложение")]
        [XmlArray("Предложения")]
        public List<OfferToPrices> Offers { get; set; }
    }
}
