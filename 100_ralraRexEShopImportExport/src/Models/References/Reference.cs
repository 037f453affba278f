/*
 * Maps one reference book: its id, its name, the property definitions and the element entries.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.References
{
    public class Reference
    {
        [XmlElement("Ид")]
        public string Id { get; set; }
        [XmlElement("Наименование")]
        public string Name { get; set; }
        /// <summary>
        /// Both lists are written as a wrapper element that holds one child per item, unlike
        /// References, where the items repeat without a wrapper.
        /// </summary>
        [XmlArray("Реквизиты")]
        [XmlArrayItem("Реквизит")]
        public List<ReferenceProperty> Props { get; set; }
        [XmlArray("ЭлементыСправочника")]
        [XmlArrayItem("ЭлементСправочника")]
        public List<ReferenceElement> Elements { get; set; }
    }
}
