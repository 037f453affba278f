using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Dictionaries {
    /// <summary>
    /// Root
    /// </summary>
    [XmlRoot( "КоммерческаяИнформация", Namespace = "urn:1C.ru:commerceml_2" )]
    public class Dictionaries {
        /// <summary>
        /// Версия Схемы
        /// </summary>
        [XmlAttribute( "ВерсияСхемы" )]
        public string SchemaVersion { get; set; }

        /// <summary>
        /// Дата формирования
        /// </summary>
        [XmlAttribute( "ДатаФормирования" )]
        public string FormationDate { get; set; }

        /// <summary>
        /// Классификатор
        /// </summary>
        [XmlElement( "Классификатор" )]
        public Сlassifier.Сlassifier ClassifierBlock { get; set; }

        /// <summary>
        /// Каталоги
        /// </summary>
        [XmlElement( "Каталог" )]
        public Catalog.Catalog CatalogBlock { get; set; }
    }
}
