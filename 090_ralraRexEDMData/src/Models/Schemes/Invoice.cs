// Classes of the exchange format's XML scheme (счёт-фактура и УПД, файл ON_SCHFDOPPR), as the XML serializer reads them;
// only the elements and attributes the EDM mappings read.
using System.Xml.Serialization;

namespace ralraRex.EDM.Data.Models.Schemes.Invoice
{
    /// <summary>
    /// The serializer accepts only a root element named Файл with no namespace; elements and
    /// attributes not declared in these classes are skipped while reading, so a file may carry more
    /// than is mapped here.
    /// </summary>
    [XmlRoot("Файл", Namespace = "", IsNullable = false)]
    public class Файл
    {
        [XmlElement("Документ")]
        public ФайлДокумент Документ { get; set; }
    }

    /// <summary>
    /// Every child is optional to the serializer: a missing element leaves its property null, so
    /// code walking down from Документ must check each level.
    /// </summary>
    public class ФайлДокумент
    {
        [XmlElement("СвСчФакт")]
        public ФайлДокументСвСчФакт СвСчФакт { get; set; }
        [XmlElement("ТаблСчФакт")]
        public ФайлДокументТаблСчФакт ТаблСчФакт { get; set; }
        [XmlElement("СвПродПер")]
        public ФайлДокументСвПродПер СвПродПер { get; set; }
    }

    public class ФайлДокументСвСчФакт
    {
        /// <summary>
        /// Number and date stay as raw text; the serializer does no date parsing, so the date's
        /// format is left to the code that reads it.
        /// </summary>
        [XmlAttribute("НомерСчФ")]
        public string НомерСчФ { get; set; }
        [XmlAttribute("ДатаСчФ")]
        public string ДатаСчФ { get; set; }
        [XmlElement("СвПрод")]
        public ФайлДокументСвСчФактСвПрод СвПрод { get; set; }
        [XmlElement("ГрузОт")]
        public ФайлДокументСвСчФактГрузОт ГрузОт { get; set; }
        [XmlElement("ГрузПолуч")]
        public ФайлДокументСвСчФактГрузПолуч ГрузПолуч { get; set; }
        [XmlElement("СвПокуп")]
        public ФайлДокументСвСчФактСвПокуп СвПокуп { get; set; }
    }

    public class ФайлДокументСвСчФактГрузОт
    {
        /// <summary>
        /// The element name picks the type stored in Item: ГрузОтпр gives a
        /// ФайлДокументСвСчФактГрузОтГрузОтпр, ОнЖе gives its text as a string, so readers must
        /// test the type before casting.
        /// </summary>
        [XmlElement("ГрузОтпр", typeof(ФайлДокументСвСчФактГрузОтГрузОтпр))]
        [XmlElement("ОнЖе", typeof(string))]
        public object Item { get; set; }
    }

    public class ФайлДокументСвСчФактСвПрод
    {
        [XmlElement("ИдСв")]
        public ФайлДокументСвСчФактСвПродИдСв ИдСв { get; set; }
    }

    public class ФайлДокументСвСчФактСвПродИдСв
    {
        /// <summary>
        /// Only СвЮЛУч is mapped into Item; when ИдСв holds any other element, it is skipped and
        /// Item stays null.
        /// </summary>
        [XmlElement("СвЮЛУч", typeof(ФайлДокументСвСчФактСвПродИдСвСвЮЛУч))]
        public object Item { get; set; }
    }

    public class ФайлДокументСвСчФактСвПродИдСвСвЮЛУч
    {
        /// <summary>
        /// All three values are kept as text; an attribute missing from the file leaves its
        /// property null.
        /// </summary>
        [XmlAttribute("НаимОрг")]
        public string НаимОрг { get; set; }
        [XmlAttribute("ИННЮЛ")]
        public string ИННЮЛ { get; set; }
        [XmlAttribute("КПП")]
        public string КПП { get; set; }
    }

    public class ФайлДокументСвСчФактГрузОтГрузОтпр
    {
        [XmlElement("ИдСв")]
        public ФайлДокументСвСчФактГрузОтГрузОтпрИдСв ИдСв { get; set; }
    }

    public class ФайлДокументСвСчФактГрузОтГрузОтпрИдСв
    {
        /// <summary>
        /// Same single choice as the seller's ИдСв: any element other than СвЮЛУч leaves Item null.
        /// </summary>
        [XmlElement("СвЮЛУч", typeof(ФайлДокументСвСчФактГрузОтГрузОтпрИдСвСвЮЛУч))]
        public object Item { get; set; }
    }

    public class ФайлДокументСвСчФактГрузОтГрузОтпрИдСвСвЮЛУч
    {
        [XmlAttribute("НаимОрг")]
        public string НаимОрг { get; set; }
        [XmlAttribute("ИННЮЛ")]
        public string ИННЮЛ { get; set; }
        [XmlAttribute("КПП")]
        public string КПП { get; set; }
    }

    public class ФайлДокументСвСчФактГрузПолуч
    {
        [XmlElement("ИдСв")]
        public ФайлДокументСвСчФактГрузПолучИдСв ИдСв { get; set; }
    }

    public class ФайлДокументСвСчФактГрузПолучИдСв
    {
        [XmlElement("СвЮЛУч", typeof(ФайлДокументСвСчФактГрузПолучИдСвСвЮЛУч))]
        public object Item { get; set; }
    }

    public class ФайлДокументСвСчФактГрузПолучИдСвСвЮЛУч
    {
        [XmlAttribute("НаимОрг")]
        public string НаимОрг { get; set; }
        [XmlAttribute("ИННЮЛ")]
        public string ИННЮЛ { get; set; }
        [XmlAttribute("КПП")]
        public string КПП { get; set; }
    }

    public class ФайлДокументСвСчФактСвПокуп
    {
        [XmlElement("ИдСв")]
        public ФайлДокументСвСчФактСвПокупИдСв ИдСв { get; set; }
    }

    public class ФайлДокументСвСчФактСвПокупИдСв
    {
        [XmlElement("СвЮЛУч", typeof(ФайлДокументСвСчФактСвПокупИдСвСвЮЛУч))]
        public object Item { get; set; }
    }

    public class ФайлДокументСвСчФактСвПокупИдСвСвЮЛУч
    {
        [XmlAttribute("НаимОрг")]
        public string НаимОрг { get; set; }
        [XmlAttribute("ИННЮЛ")]
        public string ИННЮЛ { get; set; }
        [XmlAttribute("КПП")]
        public string КПП { get; set; }
    }

    public class ФайлДокументТаблСчФакт
    {
        /// <summary>
        /// Repeated СведТов elements sit directly under ТаблСчФакт with no wrapper and are gathered
        /// into the array in file order.
        /// </summary>
        [XmlElement("СведТов")]
        public ФайлДокументТаблСчФактСведТов[] СведТов { get; set; }
        [XmlElement("ВсегоОпл")]
        public ФайлДокументТаблСчФактВсегоОпл ВсегоОпл { get; set; }
    }

    public class ФайлДокументТаблСчФактСведТов
    {
        [XmlAttribute("НаимТов")]
        public string НаимТов { get; set; }
        /// <summary>
        /// Decimal attributes are parsed in XML number form, with a dot separator regardless of
        /// culture; a missing attribute leaves 0, and text that isn't a number makes
        /// deserialization fail.
        /// </summary>
        [XmlAttribute("КолТов")]
        public decimal КолТов { get; set; }
        [XmlAttribute("ЦенаТов")]
        public decimal ЦенаТов { get; set; }
        [XmlAttribute("СтТовБезНДС")]
        public decimal СтТовБезНДС { get; set; }
        /// <summary>
        /// НалСт is read as text, not as a decimal, so any value it carries passes through
        /// unchanged.
        /// </summary>
        [XmlAttribute("НалСт")]
        public string НалСт { get; set; }
        [XmlAttribute("СтТовУчНал")]
        public decimal СтТовУчНал { get; set; }
        [XmlElement("ДопСведТов")]
        public ФайлДокументТаблСчФактСведТовДопСведТов ДопСведТов { get; set; }
    }

    public class ФайлДокументТаблСчФактСведТовДопСведТов
    {
        [XmlAttribute("КодТов")]
        public string КодТов { get; set; }
        [XmlAttribute("НаимЕдИзм")]
        public string НаимЕдИзм { get; set; }
    }

    public class ФайлДокументТаблСчФактВсегоОпл
    {
        /// <summary>
        /// Totals are read as given and are not checked against the sum of the СведТов rows.
        /// </summary>
        [XmlAttribute("СтТовУчНалВсего")]
        public decimal СтТовУчНалВсего { get; set; }
        [XmlAttribute("СумНалВсего")]
        public decimal СумНалВсего { get; set; }
    }

    public class ФайлДокументСвПродПер
    {
        [XmlElement("СвПер")]
        public ФайлДокументСвПродПерСвПер СвПер { get; set; }
    }

    public class ФайлДокументСвПродПерСвПер
    {
        /// <summary>
        /// Each ОснПер element becomes one array entry; its name, number and date are all kept as
        /// text.
        /// </summary>
        [XmlElement("ОснПер")]
        public ФайлДокументСвПродПерСвПерОснПер[] ОснПер { get; set; }
    }

    public class ФайлДокументСвПродПерСвПерОснПер
    {
        [XmlAttribute("НаимОсн")]
        public string НаимОсн { get; set; }
        [XmlAttribute("НомОсн")]
        public string НомОсн { get; set; }
        [XmlAttribute("ДатаОсн")]
        public string ДатаОсн { get; set; }
    }
}
