/*
 * Maps the block of user reference books and its flag for changes only.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.References
{
    public class References
    {
        [XmlAttribute("СодержитТолькоИзменения")]
        public bool IsOnlyChanges { get; set; }
        /// <summary>
        /// XmlElement on a list writes each Reference as a repeated sibling element, with no
        /// wrapper.
        /// </summary>
        [XmlElement("Справочник")]
        public List<Reference> ReferenceList { get; set; }
    }
}
