/*
 * Root of an offers document in the commerceml_2 namespace. It pairs a classifier block with an
 * offers package, and its schema version and date are attributes.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.PList
{
    [XmlRoot("КоммерческаяИнформация", Namespace = "urn:1C.ru:commerceml_2")]
    public class OffersPackageHeader
    {
        [XmlAttribute("ВерсияСхемы")]
        public string SchemaVersion { get; set; }
        [XmlAttribute("ДатаФормирования")]
        public string FormationDate { get; set; }
        /// <summary>
        /// Either child element may be absent from the XML, which leaves its property null after
        /// reading.
        /// </summary>
        [XmlElement("Классификатор")]
        public OfferClassifier ClassifierBlock { get; set; }
        [XmlElement("ПакетПредложений")]
        public OffersPackage Package { get; set; }
    }
}
