/*
 * Acceptance error notice. Its order_details list of error items is written as repeated
 * order_details elements with no wrapper, unlike the union-wrapped lists in receive_order, and the
 * constructor creates it empty.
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
    public class receive_order_errors_notification
    {
        public receive_order_errors_notification()
        {
            order_details = new List<receive_order_errors_notification_errors>();
        }

        public string subject_id { get; set; }

        public string operation_date { get; set; }

        [XmlElement]
        public List<receive_order_errors_notification_errors> order_details { get; set; }
    }
}
