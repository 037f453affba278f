/*
 * Posting-notification root, serialized as documents. The Guid document_id element is written
 * before the repeated posting_notification children, and the constructor creates the list empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Уведомление об оприходовании
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class posting_notification_header
    {
        public posting_notification_header()
        {
            posting_notifications = new List<posting_notification>();
        }

        public Guid document_id { get; set; }

        [XmlElement("posting_notification")]
        public List<posting_notification> posting_notifications { get; set; }
    }
}
