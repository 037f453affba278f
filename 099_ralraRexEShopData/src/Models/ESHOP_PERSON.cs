/*
 * Person record attached to an order. Its upper-case properties mirror stored columns, and the
 * PascalCase properties implement IPerson by reading and writing those same columns. The IPerson
 * id maps to EXTERNAL_ID, not ID_ESHOP_PERSON. Every wrapper carries XmlIgnore, so XML output
 * holds only the raw columns.
 */
using ralraRex.EShop.Interfaces.Interfaces;
using System;
using System.Xml.Serialization;

namespace ralraRex.EShop.Data.Models
{
    public class ESHOP_PERSON : IPerson
    {
        public Guid ID_ESHOP_PERSON { get; set; }
        /// <summary>
        /// Raw person type code, read through Type below.
        /// </summary>
        public byte TYPE { get; set; }
        public string NAME { get; set; }
        public string FULL_NAME { get; set; }
        public string PHONE { get; set; }
        public string ADDRESS { get; set; }
        public string EMAIL { get; set; }
        public string EXTERNAL_ID { get; set; }
        public Guid ID_ESHOP_ORDER { get; set; }
        public Guid ID_ESHOP_REGIONS_GLOBAL { get; set; }
        [XmlIgnore]
        public string Id
        {
            get
            {
                return this.EXTERNAL_ID;
            }
            set
            {
                this.EXTERNAL_ID = value;
            }
        }
        [XmlIgnore]
        public string Name
        {
            get
            {
                return this.NAME;
            }
            set
            {
                this.NAME = value;
            }
        }
        [XmlIgnore]
        public string FullName
        {
            get
            {
                return this.FULL_NAME;
            }
            set
            {
                this.FULL_NAME = value;
            }
        }
        [XmlIgnore]
        public string Phone
        {
            get
            {
                return this.PHONE;
            }
            set
            {
                this.PHONE = value;
            }
        }
        [XmlIgnore]
        public string Address
        {
            get
            {
                return this.ADDRESS;
            }
            set
            {
                this.ADDRESS = value;
            }
        }
        [XmlIgnore]
        public string Email
        {
            get
            {
                return this.EMAIL;
            }
            set
            {
                this.EMAIL = value;
            }
        }
        [XmlIgnore]
        public Guid IdRegion
        {
            get
            {
                return this.ID_ESHOP_REGIONS_GLOBAL;
            }
            set
            {
                this.ID_ESHOP_REGIONS_GLOBAL = value;
            }
        }
        /// <summary>
        /// Codes 1, 2 and 3 map to CommonJurPerson, SimplePerson and CommonPhysPerson; any other
        /// code, including 0 on a fresh object, reads as CommonPhysPerson. The setter stores the
        /// enum's own numeric value, so the value read back matches what was set only when that
        /// number equals the matching case code here.
        /// </summary>
        [XmlIgnore]
        public PersonType Type
        {
            get
            {
                switch(this.TYPE)
                {
                    case 1:
                        return PersonType.CommonJurPerson;
                    case 2:
                        return PersonType.SimplePerson;
                    case 3:
                        return PersonType.CommonPhysPerson;
                    default:
                        return PersonType.CommonPhysPerson;

                }
            }
            set
            {
                this.TYPE = (byte)value;
            }
        }
    }
}
