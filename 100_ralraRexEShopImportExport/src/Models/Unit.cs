/*
 * Maps a unit of measure: numeric id, version, deletion flag, short and full names, code and
 * international acronym.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models
{
    public class Unit
    {
        /// <summary>
        /// The element text must parse as a 64-bit integer, or deserialization throws.
        /// </summary>
        [XmlElement("Ид")]
        public long Id { get; set; }

        [XmlElement("НомерВерсии")]
        public string VersionNumber { get; set; }

        /// <summary>
        /// XML boolean text accepts only true, false, 1 or 0.
        /// </summary>
        [XmlElement("ПометкаУдаления")]
        public bool DeletionFlag { get; set; }

        [XmlElement("НаименованиеКраткое")]
        public string ShortName { get; set; }

        [XmlElement("Код")]
        public string Code { get; set; }

        [XmlElement("НаименованиеПолное")]
        public string Name { get; set; }

        [XmlElement("МеждународноеСокращение")]
        public string InternationalAcronym { get; set; }
    }
}
