/*
 * XML root "documents" with a document_id element and inline "agent_acceptance_notification"
 * elements. The list is created empty in the constructor, so deserialization and callers can
 * append to it directly.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Уведомление о приемке от агента
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class agent_acceptance_notification_header
    {
        public agent_acceptance_notification_header()
        {
            agent_acceptance_notifications = new List<agent_acceptance_notification>();
        }

        public Guid document_id { get; set; }

        [XmlElement("agent_acceptance_notification")]
        public List<agent_acceptance_notification> agent_acceptance_notifications { get; set; }
    }
}
