/*
 * One shipment record inside move_order_header. Its order_details list serializes as an
 * order_details wrapper holding one union element per move_order_union. The constructor creates
 * that list empty so items can be added at once. The int codes source, contract_type and
 * turnover_type are always written, as 0 when unset, while null string fields are omitted.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Сведения об отгрузке
    /// </summary>
    [Serializable]
    public class move_order
    {
        public move_order()
        {
            order_details = new List<move_order_union>();
        }

        public string subject_id { get; set; }

        public string receiver_id { get; set; }

        public int source { get; set; }

        public int contract_type { get; set; }

        public string contract_num { get; set; }

        public string doc_num { get; set; }

        public string doc_date { get; set; }

        public int turnover_type { get; set; }

        public string operation_date { get; set; }

        [XmlArray("order_details"), XmlArrayItem("union")]
        public List<move_order_union> order_details { get; set; }
    }
}
