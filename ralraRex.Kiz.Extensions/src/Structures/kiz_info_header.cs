/*
 * XML root "documents". Each kiz_infos item is written as a repeated "kiz_info" element directly
 * under the root.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Информация о КИЗ (схема 211)
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class kiz_info_header
    {
        public kiz_info_header()
        {
            kiz_infos = new List<kiz_info>();
        }

        [XmlElement("kiz_info")]
        public List<kiz_info> kiz_infos { get; set; }
    }
}
