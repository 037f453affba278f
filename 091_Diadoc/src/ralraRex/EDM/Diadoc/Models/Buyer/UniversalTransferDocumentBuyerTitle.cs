/*
 * Root of the buyer-title data: the root element takes the class name, each Signers entry becomes
 * its own repeated Signers element without a wrapper, Employee becomes a nested element, and the
 * remaining values, the date included, are text attributes.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.EDM.Diadoc.Models.Buyer {
    /// <summary>
    /// Данные титула покупателя УПД (формат 820), из которых Диадок формирует XML титула.
    /// </summary>
    [Serializable()]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class UniversalTransferDocumentBuyerTitle {

        [XmlElement("Signers")]
        public ExtendedSignerDetails_BuyerTitle820[] Signers { get; set; }

        [XmlElement("Employee")]
        public EmployeeUtd Employee { get; set; }

        [XmlAttribute()]
        public string DocumentCreator { get; set; }

        [XmlAttribute()]
        public string OperationContent { get; set; }

        [XmlAttribute()]
        public string AcceptanceDate { get; set; }
    }
}
