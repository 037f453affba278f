/*
 * Root documents element for unpack operations.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Расформирование короба
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class unit_unpack_header
    {
        public unit_unpack_header()
        {
            unit_unpacks = new List<unit_unpack>();
        }

        /// <summary>
        /// Each operation is a repeated unit_unpack element. The list is created in the
        /// constructor.
        /// </summary>
        [XmlElement("unit_unpack")]
        public List<unit_unpack> unit_unpacks { get; set; }
    }
}
