/*
 * XML root "documents" holding a document_id and inline "accept_notification" elements. The
 * constructor creates the list empty, ready for the deserializer or a caller to fill.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Уведомление о подтверждении
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class accept_notification_header
    {
        public accept_notification_header()
        {
            accept_notifications = new List<accept_notification>();
        }

        /// <summary>
        /// Written as a child element of the root, not as an attribute.
        /// </summary>
        public Guid document_id { get; set; }

        [XmlElement("accept_notification")]
        public List<accept_notification> accept_notifications { get; set; }
    }
}
