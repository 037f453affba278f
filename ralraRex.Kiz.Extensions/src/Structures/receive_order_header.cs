/*
 * Acceptance document root: documents with one receive_order child per list entry and no wrapper.
 * The constructor creates the list empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Приемка товаров (схема 416)
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class receive_order_header
    {
        public receive_order_header()
        {
            receive_orders = new List<receive_order>();
        }

        [XmlElement("receive_order")]
        public List<receive_order> receive_orders { get; set; }
    }
}
