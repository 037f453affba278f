/*
 * Root documents element for withdrawal_without_kkt records.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Вывод из оборота без ККТ
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class withdrawal_without_kkt_header
    {
        public withdrawal_without_kkt_header()
        {
            withdrawal_without_kkts = new List<withdrawal_without_kkt>();
        }

        /// <summary>
        /// Records are repeated withdrawal_without_kkt elements. The list starts empty, so callers
        /// can add records without a null check.
        /// </summary>
        [XmlElement("withdrawal_without_kkt")]
        public List<withdrawal_without_kkt> withdrawal_without_kkts { get; set; }
    }
}
