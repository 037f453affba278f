/*
 * Maps one price entry of an offer: its presentation text, price type id, unit price and currency.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.PList 
{
    public class OfferToPrice
    {
        [XmlElement("Представление")]
        public string Presentation { get; set; }
        [XmlElement("ИдТипаЦены")]
        public string IdPriceType { get; set; }
        /// <summary>
        /// Parsed culture-invariantly by XmlSerializer, so the XML value must use a dot as the
        /// decimal separator.
        /// </summary>
        [XmlElement("ЦенаЗаЕдиницу")]
        public decimal PRICE_SAL { get; set; }
        [XmlElement("Валюта")]
        public string CURRENCY { get; set; }
    }
}
