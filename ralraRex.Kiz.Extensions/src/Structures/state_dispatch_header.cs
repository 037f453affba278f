/*
 * Root documents element for benefit dispatches.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Отгрузка по льготе
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class state_dispatch_header
    {
        public state_dispatch_header()
        {
            state_dispatches = new List<state_dispatch>();
        }

        /// <summary>
        /// Dispatches are repeated state_dispatch elements, so an empty list gives an empty root.
        /// </summary>
        [XmlElement("state_dispatch")]
        public List<state_dispatch> state_dispatches { get; set; }
    }
}
