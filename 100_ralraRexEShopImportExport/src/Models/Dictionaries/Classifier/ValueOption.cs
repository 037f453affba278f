/*
 * Maps one selectable value of a classifier property, with its id, display value and image, to and
 * from XML elements through XmlSerializer.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Dictionaries.Сlassifier
{
    public class ValueOption
    {
        [XmlElement("ИдЗначения")]
        public string Id { get; set; }

        [XmlElement("Значение")]
        public string Value { get; set; }

        [XmlElement("Картинка")]
        public string Image { get; set; }
    }
}
