/*
 * One sold unit: its code, the sold fraction as text, and the cost, VAT and discount.
 */
using System;
using System.Xml.Serialization;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Позиция продажи
    /// </summary>
    [Serializable]
    public class retail_sale_detail
    {
        public string sgtin { get; set; }

        public string sold_part { get; set; }

        /// <summary>
        /// All three decimals are always written, even when zero, under names without the n_
        /// prefix.
        /// </summary>
        [XmlElement("cost")]
        public decimal n_cost { get; set; }

        [XmlElement("vat_value")]
        public decimal n_vat_value { get; set; }

        [XmlElement("discount")]
        public decimal n_discount { get; set; }
    }
}
