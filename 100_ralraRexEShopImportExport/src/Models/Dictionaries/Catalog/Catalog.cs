/*
 * Holds a catalog block: identifiers, name, description and its goods, wrapped in one XML element
 * per good; IsOnlyChanges is written as an attribute rather than a child element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Dictionaries.Catalog {
    public class Catalog {
        [XmlAttribute( "СодержитТолькоИзменения" )]
        public bool IsOnlyChanges { get; set; }

        [XmlElement( "Ид" )]
        public string Id { get; set; }

        [XmlElement( "ИдКлассификатора" )]
        public string ClassifierId { get; set; }

        [XmlElement( "Наименование" )]
        public string Name { get; set; }

        [XmlArray( "Товары" ), XmlArrayItem( "Товар" )]
        public List<Good> GoodList { get; set; }

        [XmlElement( "Описание" )]
        public string Description { get; set; }
    }
}
