using System;
using System.Xml.Serialization;

namespace ralraRex.EDM.Diadoc.Models.Buyer {
    /// <summary>
    /// Тип подписанта (значение атрибута в XML).
    /// </summary>
    [Serializable()]
    public enum ExtendedSignerDetailsBaseSignerType {

        /// <summary>
        /// Работник организации.
        /// </summary>
        [XmlEnum("1")]
        Item1,
    }
}
