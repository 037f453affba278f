/*
 * Root documents element for benefit-dispatch notifications. It carries a document id beside the
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Уведомление об отгрузке по льготе
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class state_dispatch_notification_header
    {
        public state_dispatch_notification_header()
        {
            state_dispatch_notifications = new List<state_dispatch_notification>();
        }

        /// <summary>
        /// Guid is a value type, so document_id is always written, even if it was never assigned.
        /// </summary>
        public Guid document_id { get; set; }

        /// <summary>
        /// Notifications are repeated state_dispatch_notification elements directly under the root.
        /// </summary>
        [XmlElement("state_dispatch_notification")]
        public List<state_dispatch_notification> state_dispatch_notifications { get; set; }
    }
}
