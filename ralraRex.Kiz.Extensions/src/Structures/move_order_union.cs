/*
 * Shipment position with an sgtin and an sscc_detail box, and a null one is left out. n_cost and
 * n_vat_value serialize as cost and vat_value.
 */
using System;
using System.Xml.Serialization;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Позиция отгрузки: SGTIN или короб
    /// </summary>
    [Serializable]
    public class move_order_union
    {
        public string sgtin { get; set; }

        public move_order_sscc_detail sscc_detail { get; set; }

        [XmlElement("cost")]
        public decimal n_cost { get; set; }

        [XmlElement("vat_value")]
        public decimal n_vat_value { get; set; }
    }
}
