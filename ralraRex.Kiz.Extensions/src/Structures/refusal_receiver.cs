/*
 * A recipient's refusal: the shipper, a reason, the operation date and the refused unit and box
 * codes.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Отказ получателя
    /// </summary>
    [Serializable]
    public class refusal_receiver
    {
        public refusal_receiver()
        {
            order_details = new sgtin_sscc_list();
        }

        public string subject_id { get; set; }

        public string shipper_id { get; set; }

        public string reason { get; set; }

        public string operation_date { get; set; }

        public bool confirm_paused { get; set; }

        /// <summary>
        /// XmlSerializer writes confirm_paused only when this is true, and sets it on read when the
        /// element is present, so set both to send the flag.
        /// </summary>
        [XmlIgnore]
        public bool confirm_pausedSpecified { get; set; }

        public sgtin_sscc_list order_details { get; set; }
    }
}
