/*
 * Maps the properties section of an offers package: its id and name, a flag for changes only, and
 * its list of properties.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.PList
{
    /// <summary>
    /// The XmlRoot name applies only when this type is itself the document root.
    /// </summary>
    [XmlRoot("ПакетПредложений")]
    public class OffersPackageProperties
    {
        [XmlAttribute("СодержитТолькоИзменения")]
        public bool IsOnlyChanges { get; set; }
        [XmlElement("Ид")]
        public string Id { get; set; }
        [XmlElement("Наименование")]
        public string Name { get; set; }
        /// <summary>
        /// Items are written inside one wrapper element, each under its own item element.
        /// </summary>
        [XmlArray("Свойства")]
        [XmlArrayItem("Свойство")]
        public List<OfferToOffersPackage> Offers { get; set; }
    }
}
