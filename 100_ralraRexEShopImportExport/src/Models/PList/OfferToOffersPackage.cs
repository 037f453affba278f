using System;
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
    public class OfferToOffersPackage
    {
        private string _idOffer;

        /// <summary>
        /// Offer ID
        /// </summary>
        [XmlElement("Ид")]
        public string ID_OFFER
        {
            get { return _idOffer; }
            // Lower-cased for case-insensitive matching; null throws.
            set { _idOffer = value.ToLowerInvariant(); }
        }

        [XmlIgnore]
        public string BEST_BEFORE { get; set; }

        [XmlElement("НомерВерсии")]
        public string VERSION { get; set; }

        /// <summary>
        /// Maps the deletion flag, so the consumer must check it rather than treat every listed
        /// offer as active.
        /// </summary>
        [XmlElement("ПометкаУдаления")]
        public bool IS_DELETED { get; set; }

        [XmlElement("Наименование")]
        public string GOODS_NAME { get; set; }

        [XmlArray("ЗначенияСвойств")]
        [XmlArrayItem("ЗначенияСвойства")]
        public List<IdValuePair> Properties { get; set; }

        [XmlIgnore]
        public Guid ID_ESHOP_REGIONS_GLOBAL { get; set; }
    }
}
