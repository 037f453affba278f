/*
 * Notification document root, serialized as documents. Because XmlSerializer follows declaration
 * order, the Guid document_id element comes before the move_order_notification items. Those items
 * are repeated directly with no wrapper, and the list starts empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Уведомление об отгрузке (схема 601)
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class move_order_notification_header
    {
        public move_order_notification_header()
        {
            move_order_notifications = new List<move_order_notification>();
        }

        public Guid document_id { get; set; }

        [XmlElement("move_order_notification")]
        public List<move_order_notification> move_order_notifications { get; set; }
    }
}
