/*
 * Serializable SGTIN list page. error_code is nullable here, so a page without an error can leave
 * it unset.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Реестр SGTIN
    /// </summary>
    [Serializable]
    public class mark_sgtin_response
    {
        [XmlElement]
        public mark_sgtin[] entries { get; set; }

        [XmlElement]
        public mark_sgtin[] failed_entries { get; set; }

        public int total { get; set; }

        public int? error_code { get; set; }

        public string error_desc { get; set; }
    }
}
