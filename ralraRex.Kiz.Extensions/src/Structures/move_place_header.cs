/*
 * Root for move_place records: a documents element with one move_place child per list entry. The
 * list is created empty so records can be appended directly.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Перемещение между местами деятельности
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class move_place_header
    {
        public move_place_header()
        {
            move_places = new List<move_place>();
        }

        [XmlElement("move_place")]
        public List<move_place> move_places { get; set; }
    }
}
