/*
 * Describes one contractor for XML serialization: properties carrying XmlElement or XmlArray
 * attributes map to the named XML elements, while XmlIgnore properties hold flattened bank,
 * address, contact and management details that the serializer neither reads nor writes.
 * IdContractor gives a Guid view over the string Id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Contractors {

    public class Contractor {
        [XmlElement( "Ид" )]
        public string Id { get; set; }

        [XmlElement( "НомерВерсии" )]
        public string VersionNumber { get; set; }

        [XmlElement( "ПометкаУдаления" )]
        public bool DeletionFlag { get; set; }

        [XmlElement( "Наименование" )]
        public string Name { get; set; }

        [XmlElement( "ОфициальноеНаименование" )]
        public string OfficialName { get; set; }

        [XmlElement( "ПолноеНаименование" )]
        public string FullName { get; set; }

        [XmlElement( "Роль" )]
        public string Role { get; set; }

        [XmlElement( "ИНН" )]
        public string INN { get; set; }

        [XmlElement( "КПП" )]
        public string KPP { get; set; }

        [XmlElement( "КодПоОКПО" )]
        public string OKPO { get; set; }

        /// <summary>
        /// XmlArray plus XmlArrayItem yields a wrapper element holding one child element per
        /// account; the same pattern applies to representatives and contacts.
        /// </summary>
        [XmlArray( "РасчетныеСчета" ), XmlArrayItem( "РасчетныйСчет" )]
        public List<Account> AccountList { get; set; }

        [XmlArray( "Представители" ), XmlArrayItem( "Представитель" )]
        public List<Representative> RepresentativeList { get; set; }

        [XmlElement( "АдресРегистрации" )]
        public Address RegistrationAddress { get; set; }

        [XmlElement( "Адрес" )]
        public Address AddressBlock { get; set; }

        [XmlArray( "Контакты" ), XmlArrayItem( "Контакт" )]
        public List<Contact> ContactList { get; set; }

        [XmlIgnore]
        public string AccountNumber { get; set; }

        [XmlIgnore]
        public string CorrespondentAccount { get; set; }

        [XmlIgnore]
        public string BankName { get; set; }

        [XmlIgnore]
        public string BankAddress { get; set; }

        [XmlIgnore]
        public string BIK { get; set; }

        [XmlIgnore]
        public string Address { get; set; }

        [XmlIgnore]
        public string UrAddress { get; set; }

        [XmlIgnore]
        public Guid RegionId { get; set; }

        [XmlIgnore]
        public string DirectorFullName { get; set; }

        [XmlIgnore]
        public string ChiefAccountantFullName { get; set; }

        [XmlIgnore]
        public string Email { get; set; }

        [XmlIgnore]
        public string Phone { get; set; }

        /// <summary>
        /// Both directions go through Id: reading parses it and throws if Id is null or not a valid
        /// Guid, and writing stores value.ToString(), the lowercase hyphenated form, so a Guid set
        /// here reads back equal.
        /// </summary>
        [XmlIgnore]
        public Guid IdContractor {
            get {
                return Guid.Parse( Id );
            }
            set {
                Id = value.ToString();
            }
        }

    }

}
