/*
 * Acceptance record inside receive_order_header, mirroring move_order but naming a shipper_id and
 * adding receive_type. order_details is an order_details wrapper of union elements, created empty.
 * The int codes source, contract_type and receive_type are always written, as 0 when unset.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Приемка
    /// </summary>
    [Serializable]
    public class receive_order
    {
        public receive_order()
        {
            order_details = new List<receive_order_union>();
        }

        public string subject_id { get; set; }

        public string shipper_id { get; set; }

        public int source { get; set; }

        public int contract_type { get; set; }

        public string contract_num { get; set; }

        public string doc_num { get; set; }

        public string doc_date { get; set; }

        public int receive_type { get; set; }

        public string operation_date { get; set; }

        [XmlArray("order_details"), XmlArrayItem("union")]
        public List<receive_order_union> order_details { get; set; }
    }
}
