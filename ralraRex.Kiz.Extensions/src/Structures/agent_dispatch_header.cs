/*
 * XML root "documents". Each agent_dispatches item is written as a repeated "agent_dispatch"
 * element with no wrapper.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Отгрузка агенту
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class agent_dispatch_header
    {
        public agent_dispatch_header()
        {
            agent_dispatches = new List<agent_dispatch>();
        }

        [XmlElement("agent_dispatch")]
        public List<agent_dispatch> agent_dispatches { get; set; }
    }
}
