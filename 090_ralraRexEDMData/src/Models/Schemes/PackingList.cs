// Classes of the exchange format's XML scheme (титул продавца товарной накладной, файл DP_TOVTORGPR), as the XML serializer reads them;
// only the elements and attributes the EDM mappings read.
using System.Xml.Serialization;

namespace ralraRex.EDM.Data.Models.Schemes.PackingList
{
    /// <summary>
    /// Same root rules as the invoice scheme: the root must be Файл with no namespace, and content
    /// not declared here is skipped on read.
    /// </summary>
    [XmlRoot("Файл", Namespace = "", IsNullable = false)]
    public class Файл
    {
        [XmlElement("Документ")]
        public ФайлДокумент Документ { get; set; }
    }

    public class ФайлДокумент
    {
        [XmlElement("СвДокПТПрКроме")]
        public ФайлДокументСвДокПТПрКроме СвДокПТПрКроме { get; set; }
    }

    /// <summary>
    /// The header part СвДокПТПр and the goods table СодФХЖ2 are read independently; either one
    /// missing from the file leaves its property null.
    /// </summary>
    public class ФайлДокументСвДокПТПрКроме
    {
        [XmlElement("СвДокПТПр")]
        public ФайлДокументСвДокПТПрКромеСвДокПТПр СвДокПТПр { get; set; }
        [XmlElement("СодФХЖ2")]
        public ФайлДокументСвДокПТПрКромеСодФХЖ2 СодФХЖ2 { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПр
    {
        [XmlElement("ИдентДок")]
        public ФайлДокументСвДокПТПрКромеСвДокПТПрИдентДок ИдентДок { get; set; }
        [XmlElement("СодФХЖ1")]
        public ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1 СодФХЖ1 { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрИдентДок
    {
        /// <summary>
        /// Number and date stay as raw text; no date parsing happens during deserialization.
        /// </summary>
        [XmlAttribute("НомДокПТ")]
        public string НомДокПТ { get; set; }
        [XmlAttribute("ДатаДокПТ")]
        public string ДатаДокПТ { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1
    {
        /// <summary>
        /// All four party blocks share one shape, ИдСв then СвОрг then СвЮЛ, with each of the last
        /// two held in an object Item, so reaching the company attributes takes null checks and
        /// type checks at both levels.
        /// </summary>
        [XmlElement("ГрузОтпр")]
        public ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузОтпр ГрузОтпр { get; set; }
        [XmlElement("ГрузПолуч")]
        public ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузПолуч ГрузПолуч { get; set; }
        [XmlElement("Продавец")]
        public ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1Продавец Продавец { get; set; }
        [XmlElement("Покупатель")]
        public ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1Покупатель Покупатель { get; set; }
        /// <summary>
        /// Repeated Основание elements become array entries in file order; unlike the invoice's
        /// ОснПер, only the number and date are mapped, not the name.
        /// </summary>
        [XmlElement("Основание")]
        public ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1Основание[] Основание { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузОтпр
    {
        [XmlElement("ИдСв")]
        public ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузОтпрИдСв ИдСв { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузОтпрИдСв
    {
        /// <summary>
        /// Only СвОрг is mapped into Item; any other choice under ИдСв is skipped and Item stays
        /// null.
        /// </summary>
        [XmlElement("СвОрг", typeof(ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузОтпрИдСвСвОрг))]
        public object Item { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузОтпрИдСвСвОрг
    {
        /// <summary>
        /// Inside СвОрг only СвЮЛ is mapped, so any other child also leaves Item null.
        /// </summary>
        [XmlElement("СвЮЛ", typeof(ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузОтпрИдСвСвОргСвЮЛ))]
        public object Item { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузОтпрИдСвСвОргСвЮЛ
    {
        /// <summary>
        /// Company name, ИННЮЛ and КПП are kept as text; an attribute absent from the file leaves
        /// null.
        /// </summary>
        [XmlAttribute("НаимОрг")]
        public string НаимОрг { get; set; }
        [XmlAttribute("ИННЮЛ")]
        public string ИННЮЛ { get; set; }
        [XmlAttribute("КПП")]
        public string КПП { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузПолуч
    {
        [XmlElement("ИдСв")]
        public ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузПолучИдСв ИдСв { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузПолучИдСв
    {
        /// <summary>
        /// Same two-level choice as the shipper's block: only СвОрг, then only СвЮЛ, fill the Item
        /// properties.
        /// </summary>
        [XmlElement("СвОрг", typeof(ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузПолучИдСвСвОрг))]
        public object Item { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузПолучИдСвСвОрг
    {
        [XmlElement("СвЮЛ", typeof(ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузПолучИдСвСвОргСвЮЛ))]
        public object Item { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузПолучИдСвСвОргСвЮЛ
    {
        [XmlAttribute("НаимОрг")]
        public string НаимОрг { get; set; }
        [XmlAttribute("ИННЮЛ")]
        public string ИННЮЛ { get; set; }
        [XmlAttribute("КПП")]
        public string КПП { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1Продавец
    {
        [XmlElement("ИдСв")]
        public ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПродавецИдСв ИдСв { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПродавецИдСв
    {
        [XmlElement("СвОрг", typeof(ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПродавецИдСвСвОрг))]
        public object Item { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПродавецИдСвСвОрг
    {
        [XmlElement("СвЮЛ", typeof(ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПродавецИдСвСвОргСвЮЛ))]
        public object Item { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПродавецИдСвСвОргСвЮЛ
    {
        [XmlAttribute("НаимОрг")]
        public string НаимОрг { get; set; }
        [XmlAttribute("ИННЮЛ")]
        public string ИННЮЛ { get; set; }
        [XmlAttribute("КПП")]
        public string КПП { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1Покупатель
    {
        [XmlElement("ИдСв")]
        public ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПокупательИдСв ИдСв { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПокупательИдСв
    {
        [XmlElement("СвОрг", typeof(ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПокупательИдСвСвОрг))]
        public object Item { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПокупательИдСвСвОрг
    {
        [XmlElement("СвЮЛ", typeof(ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПокупательИдСвСвОргСвЮЛ))]
        public object Item { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПокупательИдСвСвОргСвЮЛ
    {
        [XmlAttribute("НаимОрг")]
        public string НаимОрг { get; set; }
        [XmlAttribute("ИННЮЛ")]
        public string ИННЮЛ { get; set; }
        [XmlAttribute("КПП")]
        public string КПП { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1Основание
    {
        [XmlAttribute("НомОсн")]
        public string НомОсн { get; set; }
        [XmlAttribute("ДатаОсн")]
        public string ДатаОсн { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСодФХЖ2
    {
        /// <summary>
        /// Repeated СвТов elements sit directly under СодФХЖ2 with no wrapper and fill the array in
        /// file order.
        /// </summary>
        [XmlElement("СвТов")]
        public ФайлДокументСвДокПТПрКромеСодФХЖ2СвТов[] СвТов { get; set; }
        [XmlElement("Всего")]
        public ФайлДокументСвДокПТПрКромеСодФХЖ2Всего Всего { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСодФХЖ2СвТов
    {
        /// <summary>
        /// Here КодТов and НаимЕдИзм sit directly on the goods row, whereas the invoice scheme
        /// keeps them in a nested ДопСведТов element, so mappings read them from different places.
        /// </summary>
        [XmlAttribute("НаимТов")]
        public string НаимТов { get; set; }
        [XmlAttribute("КодТов")]
        public string КодТов { get; set; }
        [XmlAttribute("НаимЕдИзм")]
        public string НаимЕдИзм { get; set; }
        /// <summary>
        /// Decimal attributes use XML number form with a dot separator; a missing attribute leaves
        /// 0, indistinguishable from a real zero, and non-numeric text makes deserialization fail.
        /// </summary>
        [XmlAttribute("НеттоПередано")]
        public decimal НеттоПередано { get; set; }
        [XmlAttribute("Цена")]
        public decimal Цена { get; set; }
        /// <summary>
        /// НалСт is read as text, so any value it carries passes through unchanged.
        /// </summary>
        [XmlAttribute("НалСт")]
        public string НалСт { get; set; }
        [XmlAttribute("СумНДС")]
        public decimal СумНДС { get; set; }
        [XmlAttribute("СтУчНДС")]
        public decimal СтУчНДС { get; set; }
    }

    public class ФайлДокументСвДокПТПрКромеСодФХЖ2Всего
    {
        /// <summary>
        /// Totals are read as given and are not recomputed from the СвТов rows.
        /// </summary>
        [XmlAttribute("СтУчНДСВс")]
        public decimal СтУчНДСВс { get; set; }
        [XmlAttribute("СумНДСВс")]
        public decimal СумНДСВс { get; set; }
    }
}
