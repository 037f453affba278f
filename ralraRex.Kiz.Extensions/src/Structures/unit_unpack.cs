/*
 * Unpacking of boxes: subject, operation date, a recursion flag and the box codes.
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
    public class unit_unpack
    {
        public unit_unpack()
        {
            sscc = new List<string>();
        }

        public string subject_id { get; set; }

        public string operation_date { get; set; }

        public bool is_recursive { get; set; }

        /// <summary>
        /// is_recursive is written only while this is true; otherwise the element is left out.
        /// </summary>
        [XmlIgnore]
        public bool is_recursiveSpecified { get; set; }

        /// <summary>
        /// Each box code is a repeated sscc element with no wrapper.
        /// </summary>
        [XmlElement]
        public List<string> sscc { get; set; }
    }
}
