/*
 * Root documents element that holds sender refusals as repeated refusal_sender elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Отказ отправителя
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class refusal_sender_header
    {
        public refusal_sender_header()
        {
            // Created here so callers can add refusals without a null check.
            refusal_senders = new List<refusal_sender>();
        }

        [XmlElement("refusal_sender")]
        public List<refusal_sender> refusal_senders { get; set; }
    }
}
