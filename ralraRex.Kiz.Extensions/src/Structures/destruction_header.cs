/*
 * XML root "documents". Each destructions item is written as a repeated "destruction" element
 * directly under the root.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Передача на уничтожение
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class destruction_header
    {
        public destruction_header()
        {
            destructions = new List<destruction>();
        }

        [XmlElement("destruction")]
        public List<destruction> destructions { get; set; }
    }
}
