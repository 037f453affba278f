/*
 * Maps one reference-book entry: its Guid id, its version and its property values.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.References
{
    public class ReferenceElement
    {
        /// <summary>
        /// The element text must parse as a Guid, or deserialization throws.
        /// </summary>
        [XmlElement("Ид")]
        public Guid Id { get; set; }
        [XmlElement("НомерВерсии")]
        public string VersionNumber { get; set; }
        [XmlArray("ЗначенияРеквизитов")]
        [XmlArrayItem("ЗначениеРеквизита")]
        public List<NameValuePair> Props { get; set; }
        /// <summary>
        /// Name is set in code only and never read from or written to XML.
        /// </summary>
        [XmlIgnore]
        public string Name { get; set; }
    }
}
