/*
 * Root of unregistered-participant shipments: a documents element with one move_unregistered_order
 * child per item and no wrapper. The constructor creates the list, so it starts empty rather than
 * null.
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
    [XmlRoot("documents")]
    public class move_unregistered_order_header
    {
        public move_unregistered_order_header()
        {
            move_unregistered_orders = new List<move_unregistered_order>();
        }

        [XmlElement("move_unregistered_order")]
        public List<move_unregistered_order> move_unregistered_orders { get; set; }
    }
}
