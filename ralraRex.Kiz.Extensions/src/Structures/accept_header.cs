/*
 * XML root "documents". Each item in accepts is written as a repeated "accept" element directly
 * under the root, with no wrapper element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Подтверждение (схема 701)
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class accept_header
    {
        public accept_header()
        {
            accepts = new List<accept>();
        }

        [XmlElement("accept")]
        public List<accept> accepts { get; set; }
    }
}
