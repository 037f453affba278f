/*
 * Holds unit and box codes, written as repeated sgtin and sscc elements. Both lists start null and
 * must be created before codes are added.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Список SGTIN и SSCC
    /// </summary>
    [Serializable]
    public class sgtin_sscc_list
    {
        [XmlElement]
        public List<string> sgtin { get; set; }

        [XmlElement]
        public List<string> sscc { get; set; }
    }
}
