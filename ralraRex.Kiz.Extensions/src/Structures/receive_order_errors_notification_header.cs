/*
 * Acceptance-error notification root, serialized as documents. The Guid document_id element comes
 * first, followed by repeated receive_order_errors_notification children with no wrapper. The list
 * starts empty, so a fresh instance writes only document_id, as the all-zero Guid.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Уведомление об ошибках приемки
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class receive_order_errors_notification_header
    {
        public receive_order_errors_notification_header()
        {
            receive_order_errors_notifications = new List<receive_order_errors_notification>();
        }

        public Guid document_id { get; set; }

        [XmlElement("receive_order_errors_notification")]
        public List<receive_order_errors_notification> receive_order_errors_notifications { get; set; }
    }
}
