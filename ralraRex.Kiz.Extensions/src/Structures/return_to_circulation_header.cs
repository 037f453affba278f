/*
 * Root documents element for return-to-circulation records.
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
    [XmlRoot("documents")]
    public class return_to_circulation_header
    {
        public return_to_circulation_header()
        {
            return_to_circulations = new List<return_to_circulation>();
        }

        /// <summary>
        /// Records are repeated return_to_circulation elements. The constructor creates the list,
        /// so it is never null on a new header.
        /// </summary>
        [XmlElement("return_to_circulation")]
        public List<return_to_circulation> return_to_circulations { get; set; }
    }
}
