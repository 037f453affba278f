/*
 * Maps the classifier block of an offers package for XmlSerializer. IsOnlyChanges is read from an
 * attribute, and the properties come from a wrapper element that holds one item element per
 * property.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.PList
{
    public class OfferClassifier
    {
        [XmlAttribute("СодержитТолькоИзменения")]
        public bool IsOnlyChanges { get; set; }

        [XmlElement("Ид")]
        public string ClassifierId { get; set; }

        [XmlElement("Наименование")]
        public string Name { get; set; }

        [XmlArray("Свойства"), XmlArrayItem("Свойство")]
        public List<ClassifierProperty> PropertyList { get; set; }
    }
}
