// A class of the CommerceML exchange document (schema version 2.021) that the request export to
// eZakaz (REQUEST_BL.Export_eZakaz) writes; 081 holds the schema's enums. Members: those the
// export sets, in the schema's element names.
namespace ralraRex.Dictionary.Client
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    public class ДокументТовар
    {
        [XmlElement("Артикул", typeof(string))]
        [XmlElement("Ид", typeof(string))]
        [XmlElement("Штрихкод", typeof(string))]
        [XmlElement("Сфера", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }

        [XmlIgnore]
        public ItemChoiceType2 ItemElementName { get; set; }

        public string Наименование { get; set; }

        public ТоварБазоваяЕдиница БазоваяЕдиница { get; set; }

        public string ИдКаталога { get; set; }

        public string ЦенаЗаЕдиницу { get; set; }

        [XmlIgnore]
        public bool ЦенаЗаЕдиницуSpecified { get; set; }

        public int Количество { get; set; }

        [XmlIgnore]
        public bool КоличествоSpecified { get; set; }

        public string Сумма { get; set; }

        [XmlIgnore]
        public bool СуммаSpecified { get; set; }

        [XmlArrayItem("ЗначенияСвойства", IsNullable = false)]
        public ЗначенияСвойства[] ЗначенияСвойств { get; set; }
    }
}
