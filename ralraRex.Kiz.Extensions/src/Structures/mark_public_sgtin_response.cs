/*
 * Serializable response. entries and failed_entries are written as repeated elements with no
 * wrapper, and both stay null if none are present.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Публичные сведения о SGTIN
    /// </summary>
    [Serializable]
    public class mark_public_sgtin_response
    {
        [XmlElement]
        public mark_public_sgtin[] entries { get; set; }

        [XmlElement]
        public string[] failed_entries { get; set; }

        public string error_code { get; set; }

        public string error_desc { get; set; }
    }
}
