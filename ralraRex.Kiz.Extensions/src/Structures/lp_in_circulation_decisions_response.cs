using System;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Решения о вводе в оборот
    /// </summary>
    [Serializable]
    public class lp_in_circulation_decisions_response
    {
        [XmlElement]
        public lp_in_circulation_decision[] entries { get; set; }

        public int total { get; set; }
    }
}
