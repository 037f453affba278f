/*
 * Root for benefit-move documents, serialized as documents with one move_state_dispatch element
 * per entry. Because the constructor creates the list, an empty document writes only the root.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Перемещение по льготе
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class move_state_dispatch_header
    {
        public move_state_dispatch_header()
        {
            move_state_dispatches = new List<move_state_dispatch>();
        }

        [XmlElement("move_state_dispatch")]
        public List<move_state_dispatch> move_state_dispatches { get; set; }
    }
}
