/*
 * Series line in an acceptance box. n_cost and n_vat_value are written as cost and vat_value
 * elements in XML.
 */
using System;
using System.Xml.Serialization;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Серия товара в коробе приемки
    /// </summary>
    [Serializable]
    public class receive_order_detail
    {
        public string gtin { get; set; }

        public string series_number { get; set; }

        [XmlElement("cost")]
        public decimal n_cost { get; set; }

        [XmlElement("vat_value")]
        public decimal n_vat_value { get; set; }
    }
}
