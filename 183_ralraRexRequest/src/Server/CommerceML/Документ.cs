// A class of the CommerceML exchange document (schema version 2.021) that the request export to
// eZakaz (REQUEST_BL.Export_eZakaz) writes; 081 holds the schema's enums. Members: those the
// export sets, in the schema's element names.
namespace ralraRex.Dictionary.Client
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    public class Документ
    {
        public string Ид { get; set; }

        public string Номер { get; set; }

        public string Дата { get; set; }

        public ХозОперацияТип ХозОперация { get; set; }

        public РольТип Роль { get; set; }

        public string Валюта { get; set; }

        public string Курс { get; set; }

        public string Сумма { get; set; }

        [XmlIgnore]
        public bool СуммаSpecified { get; set; }

        [XmlArrayItem("Контрагент", IsNullable = false)]
        public ДокументКонтрагент[] Контрагенты { get; set; }

        public string Время { get; set; }

        [XmlIgnore]
        public bool ВремяSpecified { get; set; }

        public string СрокПлатежа { get; set; }

        [XmlIgnore]
        public bool СрокПлатежаSpecified { get; set; }

        public string Комментарий { get; set; }

        [XmlArrayItem("Товар", IsNullable = false)]
        public ДокументТовар[] Товары { get; set; }

        [XmlArrayItem("ЗначениеРеквизита", IsNullable = false)]
        public ЗначениеРеквизита[] ЗначенияРеквизитов { get; set; }
    }
}
