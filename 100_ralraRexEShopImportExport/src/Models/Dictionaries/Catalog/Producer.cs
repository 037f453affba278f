/*
 * Holds a producer with a numeric long Id, unlike the string Id used by Catalog and Contractor.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Dictionaries.Catalog {
    public class Producer {
        [XmlElement( "Ид" )]
        public long Id { get; set; }

        [XmlElement( "Наименование" )]
        public string Name { get; set; }

        [XmlElement( "ОфициальноеНаименование" )]
        public string OfficialName { get; set; }
    }
}
