// A class of the CommerceML exchange document (schema version 2.021) that the request export to
// eZakaz (REQUEST_BL.Export_eZakaz) writes; 081 holds the schema's enums. Members: those the
// export sets, in the schema's element names.
namespace ralraRex.Dictionary.Client
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class КоммерческаяИнформация
    {
        [XmlAttribute]
        public string ВерсияСхемы { get; set; }

        [XmlAttribute]
        public string ДатаФормирования { get; set; }

        [XmlElement("Документ", typeof(Документ))]
        public object[] Items { get; set; }
    }
}
