using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Передача на уничтожение
    /// </summary>
    [Serializable]
    public class destruction_header
    {
        public destruction_header()
        {
            destructions = new List<destruction>();
        }

        [XmlElement]
        public List<destruction> destructions { get; set; }
    }
}
