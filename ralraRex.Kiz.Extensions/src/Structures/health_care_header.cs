/*
 * XML root "documents". Each health_cares item is written as a repeated "health_care" element with
 * no wrapper.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Выдача для медицинского применения
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class health_care_header
    {
        public health_care_header()
        {
            health_cares = new List<health_care>();
        }

        [XmlElement("health_care")]
        public List<health_care> health_cares { get; set; }
    }
}
