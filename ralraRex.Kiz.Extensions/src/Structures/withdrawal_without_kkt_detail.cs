/*
 * One sold unit in a withdrawal_without_kkt entry: code, sold fraction as text, cost and VAT.
 * Unlike retail_sale_detail, it has no discount field.
 */
using System;
using System.Xml.Serialization;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Позиция продажи без ККТ
    /// </summary>
    [Serializable]
    public class withdrawal_without_kkt_detail
    {
        public string sgtin { get; set; }

        public string sold_part { get; set; }

        [XmlElement("cost")]
        public decimal n_cost { get; set; }

        [XmlElement("vat_value")]
        public decimal n_vat_value { get; set; }
    }
}
