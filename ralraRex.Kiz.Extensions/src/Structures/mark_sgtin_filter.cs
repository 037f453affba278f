/*
 * SGTIN filter by one sgtin, several sgtins written as repeated elements, or sys_id.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Фильтр реестра SGTIN
    /// </summary>
    [Serializable]
    public class mark_sgtin_filter
    {
        public string sgtin { get; set; }

        [XmlElement]
        public string[] sgtins { get; set; }

        public string sys_id { get; set; }
    }
}
