/*
 * One receive position: a unit code, an optional box with its details, and the cost and VAT
 * amounts.
 */
using System;
using System.Xml.Serialization;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Позиция приемки
    /// </summary>
    [Serializable]
    public class receive_order_union
    {
        public string sgtin { get; set; }

        public receive_order_sscc_detail sscc_detail { get; set; }

        /// <summary>
        /// A decimal is always written, so an unset cost goes out as 0; the XML name drops the n_
        /// prefix.
        /// </summary>
        [XmlElement("cost")]
        public decimal n_cost { get; set; }

        [XmlElement("vat_value")]
        public decimal n_vat_value { get; set; }
    }
}
