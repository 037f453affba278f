/*
 * Return document root: a documents element holding repeated move_return children taken straight
 * from the list, which starts empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Возврат
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class move_return_header
    {
        public move_return_header()
        {
            move_returns = new List<move_return>();
        }

        [XmlElement("move_return")]
        public List<move_return> move_returns { get; set; }
    }
}
