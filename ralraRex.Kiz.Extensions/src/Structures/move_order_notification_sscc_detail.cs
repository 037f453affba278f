/*
 * Box in a shipment notification: an sscc string and its series lines. Because detail has
 * [XmlElement], each line is a repeated detail element directly inside the box, and the
 * constructor creates the list empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Короб уведомления об отгрузке
    /// </summary>
    [Serializable]
    public class move_order_notification_sscc_detail
    {
        public move_order_notification_sscc_detail()
        {
            detail = new List<move_order_notification_detail>();
        }

        public string sscc { get; set; }

        [XmlElement]
        public List<move_order_notification_detail> detail { get; set; }
    }
}
