/*
 * Root wrapper that writes receive-from-unregistered documents under a documents element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Приемка от незарегистрированного участника
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class receive_unregistered_order_header
    {
        public receive_unregistered_order_header()
        {
            receive_unregistered_orders = new List<receive_unregistered_order>();
        }

        /// <summary>
        /// Each order is a repeated receive_unregistered_order element directly under the root, so
        /// an empty list writes an empty documents element.
        /// </summary>
        [XmlElement("receive_unregistered_order")]
        public List<receive_unregistered_order> receive_unregistered_orders { get; set; }
    }
}
