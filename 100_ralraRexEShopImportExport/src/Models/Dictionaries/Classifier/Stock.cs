/*
 * Maps a classifier stock element for XmlSerializer: id, version number, deletion flag and name,
 * each read from a Russian-named child element.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Dictionaries.Сlassifier
{
    public class Stock
    {
        [XmlElement("Ид")]
        public string Id { get; set; }

        [XmlElement("НомерВерсии")]
        public string VersionNumber { get; set; }

        [XmlElement("ПометкаУдаления")]
        public bool DeletionFlag { get; set; }

        [XmlElement("Наименование")]
        public string Name { get; set; }

    }
}
