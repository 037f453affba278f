/*
 * XML root "documents". Each agent_acceptances item is written as a repeated "agent_acceptance"
 * element under the root, not inside a wrapper.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Приемка от агента
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class agent_acceptance_header
    {
        public agent_acceptance_header()
        {
            agent_acceptances = new List<agent_acceptance>();
        }

        [XmlElement("agent_acceptance")]
        public List<agent_acceptance> agent_acceptances { get; set; }
    }
}
