/*
 * XML root "documents" with a document_id element and inline "agent_dispatch_notification"
 * elements. The constructor creates the list empty, so items can be added without a null check.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Уведомление об отгрузке агентом
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class agent_dispatch_notification_header
    {
        public agent_dispatch_notification_header()
        {
            agent_dispatch_notifications = new List<agent_dispatch_notification>();
        }

        public Guid document_id { get; set; }

        [XmlElement("agent_dispatch_notification")]
        public List<agent_dispatch_notification> agent_dispatch_notifications { get; set; }
    }
}
