using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Отгрузка по льготе
    /// </summary>
    [Serializable]
    public class state_dispatch_header
    {
        public state_dispatch_header()
        {
            state_dispatches = new List<state_dispatch>();
        }

        [XmlElement]
        public List<state_dispatch> state_dispatches { get; set; }
    }
}
