// A class of the CommerceML exchange document (schema version 2.021) that the request export to
// eZakaz (REQUEST_BL.Export_eZakaz) writes; 081 holds the schema's enums. Members: those the
// export sets, in the schema's element names.
namespace ralraRex.Dictionary.Client
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    public class ЗначениеРеквизита
    {
        public string Наименование { get; set; }

        [XmlElement("Значение")]
        public string[] Значение { get; set; }
    }
}
