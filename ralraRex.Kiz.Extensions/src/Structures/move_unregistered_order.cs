/*
 * Shipment to an unregistered participant. Instead of a receiver_id it nests receiver_info, whose
 * receiver_inn holds ul and fl identity objects. order_details is an order_details wrapper of
 * union elements, created empty in the constructor. receiver_info is not created there, so it
 * stays null and is omitted until set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Отгрузка незарегистрированному участнику
    /// </summary>
    [Serializable]
    public class move_unregistered_order
    {
        public move_unregistered_order()
        {
            order_details = new List<move_unregistered_order_union>();
        }

        public string subject_id { get; set; }

        public move_unregistered_order_receiver_info receiver_info { get; set; }

        public int contract_type { get; set; }

        public string doc_num { get; set; }

        public string doc_date { get; set; }

        public string operation_date { get; set; }

        [XmlArray("order_details"), XmlArrayItem("union")]
        public List<move_unregistered_order_union> order_details { get; set; }
    }
}
