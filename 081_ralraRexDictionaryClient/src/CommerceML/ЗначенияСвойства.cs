// A class of the CommerceML exchange document (schema version 2.021): the property values that the
// request export to eZakaz (183, REQUEST_BL.Export_eZakaz) writes and the offer package (Module2)
// holds. Members: those the export sets, in the schema's element names.
namespace ralraRex.Dictionary.Client
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    public class ЗначенияСвойства
    {
        public string Ид { get; set; }

        [XmlElement("Значение")]
        public string[] Значение { get; set; }
    }
}
