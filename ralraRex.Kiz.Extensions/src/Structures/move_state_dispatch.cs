/*
 * Benefit-based move record inside move_state_dispatch_header. order_details becomes an
 * order_details wrapper of union items and starts empty. Compared with move_order it has no
 * contract_type or turnover_type, and its int source is always written, as 0 when unset.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Перемещение по льготе
    /// </summary>
    [Serializable]
    public class move_state_dispatch
    {
        public move_state_dispatch()
        {
            order_details = new List<move_state_dispatch_union>();
        }

        public string subject_id { get; set; }

        public string receiver_id { get; set; }

        public int source { get; set; }

        public string contract_num { get; set; }

        public string doc_num { get; set; }

        public string doc_date { get; set; }

        public string operation_date { get; set; }

        [XmlArray("order_details"), XmlArrayItem("union")]
        public List<move_state_dispatch_union> order_details { get; set; }
    }
}
