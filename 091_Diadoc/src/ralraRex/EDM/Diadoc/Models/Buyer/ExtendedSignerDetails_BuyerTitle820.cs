/*
 * Signer record written by the XML serializer as attributes of a single element: name parts,
 * position, INN, certificate and both powers bases are text and are left out when null, while
 * SignerType, a non-nullable enum, is always written.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.EDM.Diadoc.Models.Buyer {
    /// <summary>
    /// Подписант титула покупателя УПД (формат 820).
    /// </summary>
    [Serializable()]
    public class ExtendedSignerDetails_BuyerTitle820 {

        [XmlAttribute()]
        public string LastName { get; set; }

        [XmlAttribute()]
        public string FirstName { get; set; }

        [XmlAttribute()]
        public string MiddleName { get; set; }

        [XmlAttribute()]
        public string Position { get; set; }

        [XmlAttribute()]
        public string Inn { get; set; }

        [XmlAttribute()]
        public string RegistrationCertificate { get; set; }

        [XmlAttribute()]
        public ExtendedSignerDetailsBaseSignerType SignerType { get; set; }

        [XmlAttribute()]
        public string SignerOrganizationName { get; set; }

        [XmlAttribute()]
        public string SignerPowersBase { get; set; }

        [XmlAttribute()]
        public string SignerOrgPowersBase { get; set; }
    }
}
