/*
 * Shipment document root, serialized as documents with one move_order child per list entry and no
 * wrapper. The constructor creates the list empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Отгрузка товаров (схема 415)
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class move_order_header
    {
        public move_order_header()
        {
            move_orders = new List<move_order>();
        }

        [XmlElement("move_order")]
        public List<move_order> move_orders { get; set; }
    }
}
