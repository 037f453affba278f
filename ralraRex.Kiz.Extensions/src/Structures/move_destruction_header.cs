/*
 * Root of a destruction document, serialized as a documents element with one move_destruction
 * child per list item. The constructor creates the list empty, so callers can add items without a
 * null check.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Уничтожение
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class move_destruction_header
    {
        public move_destruction_header()
        {
            move_destructions = new List<move_destruction>();
        }

        [XmlElement("move_destruction")]
        public List<move_destruction> move_destructions { get; set; }
    }
}
