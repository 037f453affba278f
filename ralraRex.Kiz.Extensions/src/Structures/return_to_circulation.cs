/*
 * Return of units to circulation: subject, reason codes, operation date and the returned unit
 * codes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Возврат в оборот
    /// </summary>
    [Serializable]
    public class return_to_circulation
    {
        public return_to_circulation()
        {
            order_details = new List<string>();
        }

        public string subject_id { get; set; }

        /// <summary>
        /// This int has no Specified partner, so withdrawal_reason is always written, as 0 if it
        /// was never set.
        /// </summary>
        public int withdrawal_reason { get; set; }

        public int reason_return { get; set; }

        /// <summary>
        /// reason_return is written only while this is true.
        /// </summary>
        [XmlIgnore]
        public bool reason_returnSpecified { get; set; }

        public string operation_date { get; set; }

        /// <summary>
        /// Unit codes go in an order_details wrapper as sgtin items.
        /// </summary>
        [XmlArray("order_details"), XmlArrayItem("sgtin")]
        public List<string> order_details { get; set; }
    }
}
