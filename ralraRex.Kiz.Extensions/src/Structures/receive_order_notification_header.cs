/*
 * Acceptance-notification root, serialized as documents. The Guid document_id element is written
 * before the repeated receive_order_notification items, and the constructor creates the list
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Уведомление о приемке
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class receive_order_notification_header
    {
        public receive_order_notification_header()
        {
            receive_order_notifications = new List<receive_order_notification>();
        }

        public Guid document_id { get; set; }

        [XmlElement("receive_order_notification")]
        public List<receive_order_notification> receive_order_notifications { get; set; }
    }
}
