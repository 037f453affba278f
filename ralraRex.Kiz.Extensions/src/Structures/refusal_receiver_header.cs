/*
 * Root documents element for recipient refusals.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Отказ получателя
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class refusal_receiver_header
    {
        public refusal_receiver_header()
        {
            refusal_receivers = new List<refusal_receiver>();
        }

        /// <summary>
        /// Each refusal is a repeated refusal_receiver element. The constructor creates the list,
        /// so a fresh header serializes to an empty root.
        /// </summary>
        [XmlElement("refusal_receiver")]
        public List<refusal_receiver> refusal_receivers { get; set; }
    }
}
