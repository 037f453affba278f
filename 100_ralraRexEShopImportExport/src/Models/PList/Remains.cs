using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.PList
{
    /// <summary>
    /// ПакетПредложений
    /// Пакет содержит информацию о значениях свойств товарных предложений. 
    /// Файл по сути является надстройкой над торговой номенклатурой. 
    /// Для описания информации из этого файла необходима структура представленная в "каталоге" и по необходимости "классификаторе" 
    /// - ввиду использования ссылочного принципа 
    /// (то есть в описании торговой номенклатуры происходит только указание ссылки идентификатора свойства на список его значений, но ни в коем случае не его выгрузка).
    /// </summary>
    [XmlRoot("ПакетПредложений")]
    public class Remains
    {
        [XmlAttribute("СодержитТолькоИзменения")]
        public bool IsOnlyChanges { get; set; }

        [XmlElement("Ид")]
        public string Id { get; set; }

        [XmlElement("Наименование")]
        public string Name { get; set; }

        [XmlElement("ИдКаталога")]
        public string CatalogId { get; set; }

        [XmlElement("ИдКлассификатора")]
        public string ClassifierId { get; set; }

        /// <summary>
        /// Each offer carries its own Remains list.
        /// </summary>
        [XmlArrayItem("Предложение")]
        [XmlArray("Предложения")]
        public List<OfferToRemains> Offers { get; set; }
    }
}
