/*
 * Offer package that lists offers with their names, versions, deletion flags and property values.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.PList
{
    [XmlRoot("ПакетПредложений")]
    public class OffersPackage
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

        /// <summary>
        /// Items sit inside a "Предложения" wrapper, with one "Предложение" element each.
        /// </summary>
        [XmlArrayItem("Предложение")]
        [XmlArray("Предложения")]
        public List<OfferToOffersPackage> Offers { get; set; }
    }
}
