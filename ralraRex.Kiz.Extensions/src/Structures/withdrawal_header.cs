/*
 * Root documents element for withdrawals.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Вывод из оборота
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class withdrawal_header
    {
        public withdrawal_header()
        {
            withdrawals = new List<withdrawal>();
        }

        /// <summary>
        /// Each withdrawal is a repeated withdrawal element. The constructor creates the list, so
        /// an empty header serializes to an empty root.
        /// </summary>
        [XmlElement("withdrawal")]
        public List<withdrawal> withdrawals { get; set; }
    }
}
