/*
 * Root of a KIZ information query: a documents element with one query_kiz_info child per list
 * entry and no wrapper. The constructor creates the list empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Запрос информации о КИЗ (схема 210)
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class query_kiz_info_header
    {
        public query_kiz_info_header()
        {
            query_kiz_infos = new List<query_kiz_info>();
        }

        [XmlElement("query_kiz_info")]
        public List<query_kiz_info> query_kiz_infos { get; set; }
    }
}
